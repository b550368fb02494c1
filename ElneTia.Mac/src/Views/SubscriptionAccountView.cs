/*
 * Builds the account section: an "ACCOUNT INFORMATION" label, a drill-in button below it and the
 * payment view further down, all sharing this view's left and right edges. The button and payment
 * view are exposed as read-only properties, so an owner can wire the button and fill in the
 * payment details.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SubscriptionAccountView : View
    {
        public NSButton DrillInButton { get; } = new ModalNavigationButton { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionPaymentView PaymentView { get; } = new SubscriptionPaymentView { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionAccountView()
        {
            var label = new ProfileLabel("ACCOUNT INFORMATION") { TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(label);
            AddSubview(DrillInButton);
            AddSubview(PaymentView);

            AddConstraints
            (
                label.WithSameLeft(this),
                label.WithSameTop(this)
            );

            AddConstraints
            (
                DrillInButton.WithSameLeft(this),
                DrillInButton.Below(label),
                DrillInButton.WithSameRight(this),
                DrillInButton.Height().EqualTo(34)
            );

            // The payment view sits 30 points below the button, and its bottom is pinned to this
            // view's bottom, so the payment content sets the section's total height.
            AddConstraints
            (
                PaymentView.WithSameLeft(this),
                PaymentView.Below(DrillInButton, 30),
                PaymentView.WithSameRight(this),
                PaymentView.WithSameBottom(this)
            );
        }
    }
}
