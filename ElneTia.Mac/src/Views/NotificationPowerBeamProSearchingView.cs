using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    /// <summary>
    /// White "searching" notice with the title stacked above a Cancel button.
    /// </summary>
    public class NotificationPowerBeamProSearchingView : View
    {
        public NotificationPowerBeamProSearchingView()
        {
            BackgroundColor = Colors.White;
            var titleLabel = new VerticalStackView(80, true) {
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            titleLabel.AddSubviews(Title, CancelButton);
            AddSubview(titleLabel);

            // Capping the stack at 340 points, together with the 30-point side insets, limits the
            // notice to 400 points wide.
            AddConstraints(
                titleLabel.AtLeftOf(this, 30),
                titleLabel.AtTopOf(this, 40),
                titleLabel.AtRightOf(this, 30),
                titleLabel.AtBottomOf(this, 40),
                titleLabel.Width().LessThanOrEqualTo(340)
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
