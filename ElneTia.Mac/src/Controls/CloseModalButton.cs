/*
 * Draws a 32 by 32 square button with a white arrow: it points left when IsBackEnabled is true and
 * right otherwise. Both constructors register the same per-state drawing callbacks, so the look is
 * the same however the view is created. Each callback fills the bounds with a grey that depends on
 * the state, then draws the arrow in a smaller centered rect.
 */
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class CloseModalButton : Button
    {
        public CloseModalButton() : base(false, false)
        {
            InitializePainters();
        }

        public CloseModalButton(System.IntPtr handle) : base(handle)
        {
            InitializePainters();
        }

        private bool _isBackEnabled;

        public bool IsBackEnabled
        {
            get { return _isBackEnabled; }
            set
            {
                // Returning early on an unchanged value avoids a needless redraw.
                if (_isBackEnabled == value)
                    return;
                _isBackEnabled = value;

                // Redraw
                NeedsDisplay = true;
            }
        }

        public override CGSize IntrinsicContentSize
        {
            get { return new CGSize(32, 32); }
        }

        /// <summary>
        /// Registers the same Draw routine for all four states, passing the state along so Draw can
        /// choose the background grey.
        /// </summary>
        protected void InitializePainters()
        {
            SetPainter(r => Draw(ControlState.Normal, r), ControlState.Normal);
            SetPainter(r => Draw(ControlState.MouseOver, r), ControlState.MouseOver);
            SetPainter(r => Draw(ControlState.Pressed, r), ControlState.Pressed);
            SetPainter(r => Draw(ControlState.Disabled, r), ControlState.Disabled);
        }

        private void Draw(ControlState state, CGRect bounds)
        {
            var context = UIGraphics.Context;
            // The save and restore scope the fill colour to the background, so it does not carry
            // over into the icon drawing.
            context.SaveState();
            switch (state)
            {
                case ControlState.Normal:
                    Colors.GreyLight.SetFill();
                    break;
                // MouseOver, Pressed and Disabled all share the medium grey.
                default:
                    Colors.GreyMedium.SetFill();
                    break;
            }
            UIBezierPath.FromRect(bounds).Fill();
            context.RestoreState();

            // Shrinks the arrow area by a quarter of the width, which is 8 points for the 32-point
            // intrinsic size.
            var insetRect = bounds.Inset(bounds.Width / 4);

            if (IsBackEnabled)
                Icons.DrawArrowLeft(insetRect, Colors.White, center: true);
            else
                Icons.DrawArrowRight(insetRect, Colors.White, center: true);
        }
    }
}
