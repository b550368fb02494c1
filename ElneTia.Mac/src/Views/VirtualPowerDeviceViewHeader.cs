/*
 * Two painted views: a header with a light grey line just inside its bottom edge, and a heading
 * view with a charcoal line along its right edge plus an icon.
 */
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class VirtualPowerDeviceViewHeader : PaintedView
    {
        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            Shapes.DrawHorizontalLine(new CoreGraphics.CGPoint(r.Left, r.Bottom - 1), Colors.GreyLighter, r.Width);
        }
    }

    public class VirtualPowerHeadingView : PaintedView
    {
        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            // Border on Right
            Shapes.DrawVerticalLine(new CoreGraphics.CGPoint(r.Right - 1, r.Top), Colors.CharcoalLight, r.Height);
        }

        protected override void DrawIcon(CoreGraphics.CGRect dirtyRect)
        {
            base.DrawIcon(dirtyRect);
            // The icon is drawn after the base implementation of DrawIcon has run.
            Icons.DrawVirtualPowerIcon(1);
        }
    }
}
