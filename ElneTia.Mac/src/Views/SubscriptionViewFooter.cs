/*
 * Lays out the subscription screen's footer: Close on the left, a keep-subscription button beside
 * it and a red cancel link on the right. The last two start hidden.
 */
using AppKit;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Views
{
    public class SubscriptionViewFooter : View
    {
        public NSButton CloseButton { get; } = new OutlinedButton { Style = OutlineButtonStyle.Light, Title = "Close", TranslatesAutoresizingMaskIntoConstraints = false };
        public NSButton CancelSubscriptionButton { get; } = new LinkButton 
        {
            Hidden = true,
            FontFamily = "SFUIDisplay-Regular",
            FontSize = 12f,
            DefaultColor = Colors.Red,
            HoverColor = Colors.RedHover,
            PressedColor = Colors.RedPressed,
            Title = "Cancel Subscripton", 
            TranslatesAutoresizingMaskIntoConstraints = false
        };
        public NSButton ContinueSubscriptionButton { get; } = new OutlinedButton { Hidden = true, Style = OutlineButtonStyle.Green, Title = "Keep My Subscripton Active", TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionViewFooter()
        {
            AddSubview(CloseButton);
            AddSubview(ContinueSubscriptionButton);
            AddSubview(CancelSubscriptionButton);

            // Close sits 20 points below the top and is pinned to the bottom, so the footer's
            // height is the button's height plus 20.
            AddConstraints(
                CloseButton.WithSameLeft(this),
                CloseButton.AtTopOf(this, 20),
                CloseButton.WithSameBottom(this));

            // This button shares Close's top and bottom, so both buttons are the same height, and
            // it sits 20 points to the right of Close.
            AddConstraints(
                ContinueSubscriptionButton.ToRightOf(CloseButton, 20),
                ContinueSubscriptionButton.WithSameTop(CloseButton),
                ContinueSubscriptionButton.WithSameBottom(CloseButton));

            // The cancel link is right-aligned and vertically centered on Close rather than pinned
            // to the footer's top or bottom.
            AddConstraints(
                CancelSubscriptionButton.WithSameRight(this),
                CancelSubscriptionButton.WithSameCenterY(CloseButton));
        }
    }
}
