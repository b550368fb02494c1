/*
 * Shows what a canceling subscription still allows: a bold notice giving the date the account
 * stays active until, above a fixed paragraph on what cancelation means. The notice stays hidden
 * until NextBillingDateFormatted gets non-blank text. Both texts share the view's width, and the
 * paragraph's bottom sets the view's height.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SubscriptionCancelingView : View
    {
        readonly TextBlock _notice = new TextBlock
        {
            FontFamily = "SFUIDisplay-Bold",
            FontSize = 19,
            Hidden = true,
            TextColor = Colors.CharcoalLight,
            TranslatesAutoresizingMaskIntoConstraints = false
        };

        string _nextBillingDateFormatted;
        public string NextBillingDateFormatted
        {
            get { return _nextBillingDateFormatted; }
            // Setting the same string again returns early. A null, empty or whitespace value hides
            // the notice, but its text is still rebuilt around that value.
            set
            {
                if (_nextBillingDateFormatted == value)
                    return;

                _nextBillingDateFormatted = value;
                _notice.Hidden = string.IsNullOrWhiteSpace(value);
                _notice.StringValue = $"Your Account will remain active until {value}";
            }
        }
                
        public SubscriptionCancelingView()
        {
            // A low horizontal compression resistance of 50 lets the notice give way to the width
            // its constraints allow instead of widening the view. When AppDelegate.IsYosemite is
            // set, the wrap width is also fixed at 390 points.
            _notice.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
                _notice.PreferredMaxLayoutWidth = 390;

            var notice = new TextBlock
            {
                FontSize = 15,
                StringValue = "Once your account is canceled, you will no longer have access to ElneTia, the workout library or training plans. All of your account data will be saved so when you are ready to get faster, simply reactivate your account and get back to training!",
                TextColor = Colors.Grey,
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            // The paragraph gets the same low compression resistance and 390-point wrap width as
            // the notice, so both wrap at the same width.
            notice.SetContentCompressionResistancePriority(50, NSLayoutConstraintOrientation.Horizontal);
            if (AppDelegate.IsYosemite)
                notice.PreferredMaxLayoutWidth = 390;

            AddSubview(_notice);
            AddSubview(notice);

            AddConstraints
            (
                _notice.WithSameLeft(this),
                _notice.WithSameTop(this),
                _notice.WithSameRight(this)
            );

            // The paragraph keeps its 20-point gap below the notice even while the notice is
            // hidden, because a hidden view still takes part in Auto Layout.
            AddConstraints
            (
                notice.WithSameLeft(this),
                notice.Below(_notice, 20),
                notice.WithSameRight(this),
                notice.WithSameBottom(this)
            );
        }
    }
}
