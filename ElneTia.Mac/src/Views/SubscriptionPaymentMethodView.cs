/*
 * Shows a saved payment method as a card-brand icon beside a summary line, above a bottom rule.
 * Setting Institution marks the icon for redraw, and DrawIcon then picks an icon by the exact
 * institution string, falling back to a generic credit card. The Summary text block is public for
 * the owner to fill.
 */
using AppKit;
using CoreGraphics;
using Foundation;

using WebCommands = ElneTia.Client.WebCommands;

namespace ElneTia.Mac.Views
{
    using Controls;
    using Controls.Base;
    using PaintCode.Base;
    using ViewElements;

    public class SubscriptionPaymentMethodView : PaintedView
    {
        /// <summary>
        /// A 40 by 24 card icon with the summary 15 points to its right; a 2-point rule along the
        /// bottom, as the refund section has.
        /// </summary>
        public SubscriptionPaymentMethodView() : base(r => Shapes.DrawBottomBorder(r, Colors.GreyLighter, 2))
        {
            // The icon is its own painted view with a 40 by 24 size, drawn by DrawIcon each time
            // it needs display.
            IconView = new PaintedView(DrawIcon, new CGSize(40, 24)) { TranslatesAutoresizingMaskIntoConstraints = false };

            Summary = new TextBlock
            {
                FontSize = 15,
                TextColor = Colors.CharcoalLight,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            AddSubview(IconView);
            AddSubview(Summary);

            // The icon's top and bottom set this view's height.
            AddConstraints
            (
                IconView.WithSameLeft(this),
                IconView.WithSameTop(this),
                IconView.Width().EqualTo(40),
                IconView.Height().EqualTo(24),
                IconView.AtBottomOf(this, 15)
            );

            AddConstraints
            (
                Summary.ToRightOf(IconView, 15),
                Summary.WithSameCenterY(IconView),
                Summary.WithSameRight(this)
            );
        }

        string _institution;
        public string Institution
        {
            get { return _institution; }
            set
            {
                // Setting the same institution again returns early, with no redraw.
                if(_institution == value)
                    return;

                _institution = value;
                // The icon reads Institution only when it draws, so it must be marked dirty here
                // to show the new brand.
                IconView.NeedsDisplay = true;

                // When AppDelegate.IsYosemite is set, the icon is also hidden now and unhidden by
                // a block queued on the main thread, so it reappears on a later pass of the run
                // loop.
                if (AppDelegate.IsYosemite)
                {
                    IconView.Hidden = true;
                    BeginInvokeOnMainThread(() => { IconView.Hidden = false; });
                }
            }
        }

        public View IconView { get; }

        public TextBlock Summary { get; }

        /// <summary>
        /// Matching is exact and case-sensitive. Null or any other name, including a different
        /// capitalisation of a listed brand, draws the generic credit-card icon. Only PayPal takes
        /// a third argument.
        /// </summary>
        void DrawIcon(CGRect bounds)
        {
            if(Institution == "American Express")
                Icons.DrawAmericanExpress(bounds, true);
            else if (Institution == "Discover")
                Icons.DrawDiscover(bounds, true);
            else if (Institution == "MasterCard")
                Icons.DrawMasterCard(bounds, true);
            else if (Institution == "PayPal")
                Icons.DrawPayPal(bounds, true, true);
            else if (Institution == "Visa")
                Icons.DrawVisa(bounds, true);
            else
                Icons.DrawCreditCard(bounds, true);
        }
    }
}
