/*
 * Shows a bold blue "Refund Policy" link that runs the ViewRefundPolicy command with a null
 * parameter when activated, and draws a light grey bottom border.
 */
using static ElneTia.Client.WebCommands;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SubscriptionRefundView : PaintedView
    {
        /// <summary>
        /// Holds the refund policy link, 15 points above the bottom border.
        /// </summary>
        public SubscriptionRefundView()
        {
            // Autoresizing-mask translation is turned off so that the constraints added below are
            // what position the link.
            var link = new LinkButton
            {
                FontFamily = "SFUIDisplay-Bold",
                FontSize = 14,
                DefaultColor = Colors.Blue,
                HoverColor = Colors.BlueHover,
                PressedColor = Colors.BlueActive,
                Title = "Refund Policy",
                TranslatesAutoresizingMaskIntoConstraints = false
            };
            link.Activated += (s, e) => ViewRefundPolicy.Execute(null);

            AddSubview(link);

            // Left and top are pinned to the view, so the link sits in its top-left corner, and
            // the bottom constraint ties the view's bottom edge to the link.
            AddConstraints
            (
                link.WithSameLeft(this),
                link.WithSameTop(this),
                link.AtBottomOf(this, 15)
            );
        }

        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            // Border on bottom
            Shapes.DrawBottomBorder(r, Colors.GreyLighter, 2);
        }
    }
}
