/*
 * Draws a filled square with a chevron arrow, flipped horizontally and enlarged by 9%. The fill
 * and arrow colours differ for the idle, hovered and pressed states.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class ClosePlanPhaseButton : Button
	{
		#region Constructors

		public ClosePlanPhaseButton() : base(false)
		{
			SetPainter(r => Draw(r, Colors.CharcoalLight, Colors.White), ControlState.Normal);
			SetPainter(r => Draw(r, Colors.GreyMedium, Colors.White), ControlState.MouseOver);
			SetPainter(r => Draw(r, Colors.CharcoalLight, Colors.GreyMedium), ControlState.Pressed);
		}

		#endregion

		#region Overrides

		public override CGSize IntrinsicContentSize => new CGSize(32, 38);

		#endregion

		#region Private Methods

		private static void Draw(CGRect frame, NSColor fillColor, NSColor arrowColor)
		{
			CGContext context = UIGraphics.GetCurrentContext();

			context.SaveState();
			// Scaling by -1.09 and then translating by -frame.Width maps an x of the unscaled
			// drawing to -1.09 × (x − width). With a 32-wide frame the square spans 0 to 34.88,
			// and the arrow tip at x 21 lands near 12, so the arrow points left.
			context.ScaleCTM(-1.09f, 1.09f);
			context.TranslateCTM(-frame.Width, 0);

			fillColor.SetFill();
			UIBezierPath.FromRect(new CGRect(0f, 0f, 32f, 32f)).Fill();


			var bezier = new UIBezierPath { UsesEvenOddFillRule = true };
			bezier.MoveTo(new CGPoint(11f, 9.92f));
			bezier.AddLineTo(new CGPoint(17.12f, 16.03f));
			bezier.AddLineTo(new CGPoint(11f, 22.07f));
			bezier.AddLineTo(new CGPoint(12.94f, 24f));
			bezier.AddLineTo(new CGPoint(21f, 16.04f));
			bezier.AddLineTo(new CGPoint(12.95f, 8f));
			bezier.AddLineTo(new CGPoint(11f, 9.92f));
			bezier.ClosePath();
			arrowColor.SetFill();
			bezier.Fill();

			// Restoring the saved state keeps the flip and scale from affecting anything drawn
			// after this painter.
			context.RestoreState();
		}

		#endregion
	}
}
