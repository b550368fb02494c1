/*
 * An icon-only button that draws the open-duotone icon in medium grey normally and in light grey
 * when hovered, pressed or selected. Draw is static because it uses no instance state.
 */
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;
using CoreGraphics;

namespace ElneTia.Mac.Controls
{
    public class OpenDuotoneButton : Button
    {
        public OpenDuotoneButton() : base(false, false)
        {
            SetPainter(r => Draw(r, Colors.GreyMedium), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.GreyLight), ControlState.MouseOver);
            SetPainter(r => Draw(r, Colors.GreyLight), ControlState.Pressed);
            SetPainter(r => Draw(r, Colors.GreyLight), ControlState.Selected);
        }

        static void Draw(CGRect bounds, NSColor color)
        {
            Icons.DrawOpenDuotone(bounds, color);
        }
    }
}
