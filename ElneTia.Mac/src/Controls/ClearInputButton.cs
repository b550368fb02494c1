/*
 * A 13 by 13 button that paints a close icon, grey normally and light grey while the mouse is over
 * it.
 */
using CoreGraphics;
using AppKit;
using Foundation;


using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class ClearInputButton : Button
    {
        public ClearInputButton() : base(false, false)
        {
            SetPainter(r => Draw(r, Colors.Grey), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.GreyLight), ControlState.MouseOver);
        }

        public override CGSize IntrinsicContentSize => new CGSize(13, 13);

        /// <summary>
        /// Only the bounds origin is used; the drawn size comes from the icon routine and its fixed
        /// 0.25 argument.
        /// </summary>
        private static void Draw(CGRect bounds, NSColor color)
        {
            Icons.DrawIconClose(color, bounds.Location, 0.25f);
        }
    }
}
