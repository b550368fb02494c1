/*
 * Lays out the payment options section: a label, the payment-method view 15 points below it, and a
 * refund view pinned to the bottom. The refund view starts hidden. IsRefundViewVisible shows it by
 * adding a constraint that places it 30 points below the method view, and hides it by removing
 * that constraint again.
 */
using System.Linq;
using AppKit;
using Foundation;

namespace ElneTia.Mac.Views
{
    using Controls.Base;
    using PaintCode.Base;
    using ViewElements;

    public class SubscriptionPaymentView : View
    {
        public SubscriptionPaymentMethodView MethodView { get; } = new SubscriptionPaymentMethodView { TranslatesAutoresizingMaskIntoConstraints = false };

        public SubscriptionRefundView RefundView { get; } = new SubscriptionRefundView { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };

        /// <summary>
        /// The setter inverts value so it can be compared with and assigned to Hidden directly.
        /// Setting the current visibility again returns early, so the stored constraint is never
        /// added twice or removed when absent.
        /// </summary>
        public bool IsRefundViewVisible
        {
            get { return !RefundView.Hidden; }
            set
            {
                value = !value;

                if (RefundView.Hidden == value)
                    return;

                if ((RefundView.Hidden = value))
                    RemoveConstraint(_refundTopConstraint);
                else
                    AddConstraint(_refundTopConstraint);
            }
        }

        readonly NSLayoutConstraint _refundTopConstraint;

        public SubscriptionPaymentView()
        {
            var label = new ProfileLabel("PAYMENT OPTIONS") { TranslatesAutoresizingMaskIntoConstraints = false };

            AddSubview(label);
            AddSubview(MethodView);
            AddSubview(RefundView);

            AddConstraints
            (
                label.WithSameLeft(this),
                label.WithSameTop(this)
            );

            AddConstraints
            (
                MethodView.WithSameLeft(this),
                MethodView.Below(label, 15),
                MethodView.WithSameRight(this),
                MethodView.Bottom().LessThanOrEqualTo(0).BottomOf(this)
            );

            AddConstraints
            (
                RefundView.WithSameLeft(this),
                RefundView.WithSameRight(this),
                RefundView.WithSameBottom(this)
            );

            // Built here but not added. Only showing the refund view adds it, so while the refund
            // view is hidden it is tied only at its sides and bottom.
            _refundTopConstraint = RefundView.Below(MethodView, 30).ToLayoutConstraints().Single();
        }
    }

}
