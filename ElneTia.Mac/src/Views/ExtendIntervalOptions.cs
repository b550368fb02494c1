/*
 * Builds an overlay with a title and one row of four buttons: Cancel, then extend-by-1, 5 and 10
 * minutes. The buttons are public get-only properties, so their actions can be attached from
 * outside; the constructor only lays them out. The layout is a horizontal stack of the buttons
 * placed under the title inside a vertical stack, and that vertical stack is constrained to this
 * view.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using static ElneTia.Mac.AdvancedFluentLayoutExtensions;
using static ElneTia.Mac.FluentLayoutExtensions;

namespace ElneTia.Mac.Views
{
    public class ExtendIntervalOptions : View
    {
        public TextBlock Title { get; } = new TextBlock
        {
            StringValue = "Extend Warmup Interval",
            Font = UIFont.FromName("SFUIDisplay-Regular", 18),
            TextColor = Colors.White,
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public Button CancelButton { get; } = new DefaultButton
        {
            Title = "Cancel",
            Style = DefaultButtonStyle.Grey,
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public Button Extend1MinuteButton { get; } = new ExtendIntervalButton
        {
            DurationInMinutes = 1,
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public Button Extend5MinutesButton { get; } = new ExtendIntervalButton
        {
            DurationInMinutes = 5,
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        public Button Extend10MinutesButton { get; } = new ExtendIntervalButton
        {
            DurationInMinutes = 10,
            TranslatesAutoresizingMaskIntoConstraints = false,
        };

        /// <summary>
        /// overlayAlpha is applied to the background colour and not to the view's AlphaValue. Only
        /// the dimmed backdrop is translucent; the title and buttons draw fully opaque. The default
        /// of 0.5 gives a half-transparent black.
        /// </summary>
        public ExtendIntervalOptions(float overlayAlpha = 0.5f)
        {
            BackgroundColor = Colors.Black.ColorWithAlpha(overlayAlpha);

            var buttonStackView = new NSStackView
            {
                Orientation = NSUserInterfaceLayoutOrientation.Horizontal,
                Spacing = 5f,
                TranslatesAutoresizingMaskIntoConstraints = false,
            };
            // All buttons use Leading gravity, so the order of these calls is the order on screen:
            // Cancel on the left, then the durations from shortest to longest.
            buttonStackView.AddView(CancelButton, NSStackViewGravity.Leading);
            buttonStackView.AddView(Extend1MinuteButton, NSStackViewGravity.Leading);
            buttonStackView.AddView(Extend5MinutesButton, NSStackViewGravity.Leading);
            buttonStackView.AddView(Extend10MinutesButton, NSStackViewGravity.Leading);

            var mainStackView = new NSStackView
            {
                Orientation = NSUserInterfaceLayoutOrientation.Vertical,
                Spacing = 10,
                TranslatesAutoresizingMaskIntoConstraints = false,
            };
            // Top gravity and this call order put the title above the button row. The two are
            // spaced 10 points apart.
            mainStackView.AddView(Title, NSStackViewGravity.Top);
            mainStackView.AddView(buttonStackView, NSStackViewGravity.Top);

            AddSubview(mainStackView);

            // The ramp overlay passes 0f to SameAs to fill its parent exactly. Here 10f is passed,
            // which keeps the stacks 10 points in from the overlay's edges.
            this.AddConstraints(mainStackView.SameAs(this, 10f));
        }
    }
}
