/*
 * A layer-backed view that paints a vertical gradient based on the given color, or black when the
 * color is null.
 */
using AppKit;
using CoreGraphics;

namespace ElneTia.Mac.Controls.Base
{
    public class DropShadow : PaintedView
    {
        public DropShadow(NSColor color = null)
            : base(r => ViewElements.Shapes.DrawVerticalGradient(r, color ?? Colors.Black, null))
        {
            WantsLayer = true;
        }
    }
}
