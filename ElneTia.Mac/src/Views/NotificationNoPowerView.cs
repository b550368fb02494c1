/*
 * Builds a notice telling the user that no paired device supplies power data, with Ignore and Pair
 * Devices buttons exposed for the owner to wire up. The constructor stacks the title, the
 * description and a horizontal row of the two buttons vertically, then pins that stack inside a
 * white background.
 */
using AppKit;

using ElneTia.Mac.Controls;

namespace ElneTia.Mac.Views
{
    public class NotificationNoPowerView : Controls.Base.View
    {
        /// <summary>
        /// Public so that hosting code can attach actions; this class attaches no action to either
        /// button.
        /// </summary>
        public NSButton PairDevicesButton { get; } = new DefaultButton
        {
            Title = "Pair Devices"
        };

        public NSButton IgnoreButton { get; } = new OutlinedButton(false, false)
        {
            Style = OutlineButtonStyle.Light,
            Title = "Ignore"
        };

        public TextBlock Title { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 24f,
            StringValue = "No Power",
            TextColor = Colors.Grey
        };

        public TextBlock TextDescription { get; } = new TextBlock
        {
            Alignment = NSTextAlignment.Center,
            FontSize = 18f,
            StringValue = "There are no devices paired that provide power data.",
            TextColor = Colors.Grey
        };

        public NotificationNoPowerView()
        {
            BackgroundColor = Colors.White;

            // Priority 50 is low, so under horizontal pressure the description gives way instead
            // of widening the stack past its 340-point limit.
            TextDescription.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);

            // Only when AppDelegate.IsYosemite is true does the description get an explicit wrap
            // width, and it matches the stack's 340-point cap.
            if (AppDelegate.IsYosemite)
            {
                TextDescription.PreferredMaxLayoutWidth = 340;
            }

            var buttonsStackView = new HorizontalStackView(20, false, default(NSEdgeInsets));

            buttonsStackView.AddSubviews(IgnoreButton, PairDevicesButton);

            var viewStack = new VerticalStackView(10, true, default(NSEdgeInsets))
            {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            viewStack.AddSubviews(Title, TextDescription, buttonsStackView);

            AddSubview(viewStack);

            // The stack keeps 30 points from each side and 40 from the top and bottom, and its
            // width may not exceed 340.
            this.AddConstraints(
                viewStack.AtLeftOf(this, 30f),
                viewStack.AtTopOf(this, 40f),
                viewStack.AtRightOf(this, 30f),
                viewStack.AtBottomOf(this, 40f),
                viewStack.Width().LessThanOrEqualTo(340));

            // These heights are fixed at 34 for the title and 58 for the description, whatever the
            // text measures.
            this.AddConstraints(
                Title.Height().EqualTo(34),
                TextDescription.Height().EqualTo(58));
        }
    }
}
