/*
 * Shows a bar with a "Zones: " label and the zones text on the left and the workout icons group on
 * the right, all centered vertically. Setting Zones also shows or hides the label.
 */
using AppKit;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.Controls;

namespace ElneTia.Mac.Views
{
    public class WorkoutZonesAndIcons : Controls.Base.View
    {
        public WorkoutIconsGroup IconsGroup { get; } = new WorkoutIconsGroup { TranslatesAutoresizingMaskIntoConstraints = false };

        private readonly TextBlock _label = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 12,
            TextColor = Colors.Grey,
            StringValue = "Zones: ",
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        private readonly TextBlock _zones = new TextBlock
        {
            FontSize = 12,
            TextColor = Colors.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public WorkoutZonesAndIcons()
        {
            AddSubview(_label);
            AddSubview(_zones);
            AddSubview(IconsGroup);

            AddConstraints(_label.AtLeftOf(this, 8), _label.WithSameCenterY(this));
            // Shares the label's baseline so that the two texts read as one line.
            AddConstraints(_zones.ToRightOf(_label), _zones.WithSameBaseline(_label));
            AddConstraints(IconsGroup.WithSameCenterY(this), IconsGroup.AtRightOf(this, 8));
        }

        public string Zones
        {
            get => _zones.StringValue;
            // The assignment yields the new string, so the label hides for null, empty or
            // whitespace-only text and shows otherwise.
            set => _label.Hidden = string.IsNullOrWhiteSpace(_zones.StringValue = value);
        }
    }
}
