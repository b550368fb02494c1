/*
 * Draws a 40×40 right-triangle corner badge with a white star: grey normally, lighter grey on
 * hover and yellow when pressed. The parameterless constructor installs the painters through an
 * overridable method, so subclasses can change the colour used for each state.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
    public class CornerFavoriteButton : Base.Button
    {
        public CornerFavoriteButton() : base(false, false)
        {
            InitializePainters();
        }

        /// <summary>
        /// The handle constructor registers no painters.
        /// </summary>
        public CornerFavoriteButton(IntPtr handle) : base(handle)
        {
        }

        public override CGSize IntrinsicContentSize => new CGSize(40f, 40f);

        protected virtual void InitializePainters()
        {
            SetPainter(_ => Draw(Colors.Grey), ControlState.Normal);
            SetPainter(_ => Draw(Colors.GreyLight), ControlState.MouseOver);
            SetPainter(DrawActive, ControlState.Pressed);
        }

        protected static void DrawActive(CGRect bounds)
        {
            Draw(Colors.FavoriteYellow);
        }

        static void Draw(NSColor color)
        {
            NSBezierPath bezierPath = new NSBezierPath();
            // The triangle uses fixed coordinates (0,0), (40,0) and (40,40), not the painter's
            // bounds, which matches the 40×40 intrinsic size.
            bezierPath.MoveTo(new CGPoint(0.0f, 0.0f));
            bezierPath.AddLineTo(new CGPoint(40f, 0.0f));
            bezierPath.AddLineTo(new CGPoint(40f, 40f));

            color.SetFill();
            bezierPath.Fill();

            Icons.DrawStarFilled(new CGRect(21f, 3f, 16f, 16f), Colors.White);
        }
    }
}
