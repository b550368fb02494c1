/*
 * A footer view that draws a light grey horizontal line as wide as the redrawn area, starting at
 * that area's origin.
 */
using AppKit;
using ElneTia.Client.Services;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class CalibrationViewFooter : PaintedView
    {
        public override void DrawRect(CoreGraphics.CGRect r)
        {
            base.DrawRect(r);

            Shapes.DrawHorizontalLine(r.Location, Colors.GreyLighter, (float)r.Width);
        }
    }
}
