/*
 * Corner favorite button whose Normal state draws the yellow active triangle and star instead of
 * the grey one.
 */
using System;
using CoreGraphics;
using ElneTia.Mac.Controls.Common;

namespace ElneTia.Mac.Controls
{
    public class ActiveCornerFavoriteButton : CornerFavoriteButton
    {
        public ActiveCornerFavoriteButton()
        {
        }

        public ActiveCornerFavoriteButton(IntPtr handle) : base(handle)
        {
        }

        protected override void InitializePainters()
        {
            // Replaces the base painter set, so no MouseOver or Pressed painter is registered
            // here; the base constructor dispatches to this override.
            SetPainter(DrawActive, ControlState.Normal);
        }
    }
}
