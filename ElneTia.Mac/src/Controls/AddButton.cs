/*
 * Draws a rounded button filled with a blue that depends on the control state, with a white plus
 * sign on top made of two 2-pt lines. Initialize registers one painter per state, and each painter
 * calls Draw with its color. Only the parameterless constructor calls Initialize; the handle
 * constructor registers no painters.
 */
using System;
using AppKit;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.PaintCode.Extensions;
using CoreGraphics;

namespace ElneTia.Mac.Controls
{
    public class AddButton : Button
    {
        public override CGSize IntrinsicContentSize
        {
            get
            {
                return base.IntrinsicContentSize.Adjust(54, 18);
            }
        }

        protected void Initialize()
        {
            Font = UIFont.FromName("SFUIDisplay-Bold", 14);
            
            SetPainter(r => Draw(r, Colors.Blue), ControlState.Normal);
            SetPainter(r => Draw(r, Colors.BlueHover), ControlState.MouseOver);
            SetPainter(r => Draw(r, Colors.BlueHover), ControlState.Pressed);
            SetPainter(r => Draw(r, Colors.Blue), ControlState.Disabled);
            SetPainter(r => Draw(r, Colors.Blue), ControlState.Background);
        }

        void Draw(CGRect frame, NSColor color)
        {
            color.SetFill ();
            NSBezierPath.FromRoundedRect (frame, 2, 2).Fill ();
            // The plus sign's arms are half the shorter side of the frame, so a 30x20 frame gives
            // 10.
            var iconSize = (float)Math.Min (frame.Width, frame.Height) / 2f;

            // Subtracting 1 allows for half of the 2-pt thickness passed below. For a 30x20 frame
            // the vertical bar starts at (14, 5) and the horizontal bar at (10, 9), so they cross
            // at the centre.
            var x = frame.Width / 2 - 1;
            var y = (frame.Height - iconSize) / 2;
            Shapes.DrawVerticalLine(new CGPoint(x, y), Colors.White, iconSize, 2);

            x = (frame.Width - iconSize) / 2;
            y = frame.Height / 2 - 1;
            Shapes.DrawHorizontalLine(new CGPoint(x, y), Colors.White, iconSize, 2);
        }

        public AddButton() : base(false, false)
        {
            Initialize();
        }

        public AddButton(IntPtr handle) : base(handle)
        {
        }
    }
}
