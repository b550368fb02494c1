/*
 * Builds a white panel with a centred bold title above a light outlined Cancel button, stacked
 * vertically 80 points apart. Callers reach both controls through the read-only properties, for
 * example to attach the button's action.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class NotificationPowerBeamProSearchingView : View
    {
        public NotificationPowerBeamProSearchingView()
        {
            BackgroundColor = Colors.White;
            var stackView = new VerticalStackView(80, true) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            stackView.AddSubviews(Title, CancelButton);
            AddSubview(stackView);

            // Pins the stack 30 points in from each side and 40 from top and bottom, and caps its
            // width at 340, so the view can be no wider than 400 points (30 + 340 + 30).
            AddConstraints(
                stackView.AtLeftOf(this, 30),
                stackView.AtTopOf(this, 40),
                stackView.AtRightOf(this, 30),
                stackView.AtBottomOf(this, 40),
                stackView.Width().LessThanOrEqualTo(340)
            );
        }

        public NSButton CancelButton { get; } = new OutlinedButton() {
            Style = OutlineButtonStyle.Light,
            Title = "Cancel",
        };

        public TextBlock Title { get; } = new TextBlock() {
            Alignment = NSTextAlignment.Center,
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 24,
            StringValue = "Searching for PowerBeamPro",
            TextColor = Colors.Grey
        };
    }
}
