/*
 * Text field that paints its own frame in a colour picked by state (light grey at rest, grey on
 * hover, blue while active) and ignores attempts to set its text to null.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;
using ElneTia.Client.Services.Mac;
using ObjCRuntime;

namespace ElneTia.Mac.Views
{
    public class UserInput : TextInput
    {
        protected override void Draw(CGRect bounds)
        {
            Draw(bounds, Colors.GreyLight);
        }

        protected override void DrawActive(CGRect bounds)
        {
            Draw(bounds, Colors.Blue);
        }

        protected override void DrawHover(CGRect bounds)
        {
            Draw(bounds, Colors.Grey);
        }

        /// <summary>
        /// Draws 1-point lines along the origin edge and down both sides, with the right line at
        /// Right - 1 so it stays inside the bounds. A 3-point filled band then runs across, ending
        /// at Bottom.
        /// </summary>
        static void Draw(CGRect bounds, NSColor color)
        {
            Shapes.DrawHorizontalLine(bounds.Location, color, bounds.Width, 1);
            Shapes.DrawVerticalLine(bounds.Location, color, bounds.Height, 1);
            Shapes.DrawVerticalLine(new CGPoint(bounds.Right - 1, bounds.Top), color, bounds.Height, 1);

            color.SetFill();
            UIBezierPath.FromRect(new CGRect(bounds.Left, bounds.Bottom - 3, bounds.Width, 3)).Fill();
        }

        public override string StringValue
        {
            get { return base.StringValue; }
            set
            {
                // A null value leaves the previous text in place.
                if (value != null)
                {
                    base.StringValue = value;
                }
            }
        }
    }
}
