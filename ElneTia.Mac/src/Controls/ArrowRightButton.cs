/*
 * A right-arrow icon button, the mirror of the left one. Each control state gets a painter: grey
 * when idle, and a lighter grey on hover, press or selection.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class ArrowRightButton : Button
    {
        public ArrowRightButton () : base (false, false)
        {
            SetPainter (r => Draw (r, Colors.Grey), ControlState.Normal);
            SetPainter (r => Draw (r, Colors.GreyLight), ControlState.MouseOver);
            SetPainter (r => Draw (r, Colors.GreyLight), ControlState.Pressed);
            SetPainter (r => Draw (r, Colors.GreyLight), ControlState.Selected);
        }

        /// <summary>
        /// Only the bounds' origin reaches the icon routine, so the bounds size does not scale the
        /// arrow.
        /// </summary>
        static void Draw (CGRect bounds, NSColor color)
                    => Icons.DrawIconArrowRight (bounds.Location, color);
    }
}
