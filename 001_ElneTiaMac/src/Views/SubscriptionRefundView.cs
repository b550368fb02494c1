using static ElneTia.Client.WebCommands;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class SubscriptionRefundView : PaintedView
    {
        /// <summary>
        /// The base painting comes first, so the 2-point border stays on top of it.
        /// </summary>
        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            // Border on bottom
            Shapes.DrawBottomBorder(r, Colors.GreyLighter, 2);
        }
    }
}
