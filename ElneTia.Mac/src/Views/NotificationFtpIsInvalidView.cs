/*
 * Lays out a static alert card saying an FTP could not be calculated. It holds a bold title, a
 * word-wrapped explanation and two public buttons labelled Continue and Discard, inside the same
 * 30/40-point margins and 340-point width cap.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class NotificationFtpIsInvalidView : View
    {
        /// <summary>
        /// The property named CancelButton is the button labelled "Continue".
        /// </summary>
        public NSButton CancelButton { get; } = new OutlinedButton { Style = OutlineButtonStyle.Light, Title = "Continue" };
        public NSButton DiscardButton { get; } = new OutlinedButton { Style = OutlineButtonStyle.Red, Title = "Discard" };
        public TextBlock Title { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 24,
            StringValue = "Unable to calculate FTP",
            TextColor = Colors.Grey
        };

        public NotificationFtpIsInvalidView()
        {
            BackgroundColor = Colors.White;

            var buttonsStackView = new HorizontalStackView(20);
            buttonsStackView.AddSubviews(CancelButton, DiscardButton);

            var subTitle = new TextBlock
            {
                LineBreakMode = NSLineBreakMode.ByWordWrapping,
                Alignment = NSTextAlignment.Center,
                FontSize = 16,
                StringValue = "We were unable to calculate a valid FTP. Would you like to discard or continue your ride?",
                TextColor = Colors.Grey
            };
            // Low horizontal compression resistance lets the subtitle be squeezed to the stack
            // width, where it wraps by word.
            subTitle.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

            if (AppDelegate.IsYosemite) subTitle.PreferredMaxLayoutWidth = 340;

            var stackView = new VerticalStackView(10) { TranslatesAutoresizingMaskIntoConstraints = false };
            stackView.AddSubviews(Title, subTitle, buttonsStackView);

            AddSubview(stackView);

            AddConstraints(
                stackView.AtLeftOf(this, 30),
                stackView.AtTopOf(this, 40),
                stackView.AtRightOf(this, 30),
                stackView.AtBottomOf(this, 40),
                stackView.Width().LessThanOrEqualTo(340));
            // Both text heights are fixed: 34 for the 24-point title and 58 for the subtitle,
            // however many lines its wrapped text needs.
            AddConstraints(
                Title.Height().EqualTo(34),
                subTitle.Height().EqualTo(58));
        }
    }
}
