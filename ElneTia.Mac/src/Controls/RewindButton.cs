/*
 * Draws a round rewind button, 30 by 30 by default, with a dark fill, a coloured ring and a white
 * rewind icon. Hovering or pressing switches to a lighter fill.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class RewindButton : Button
	{
		public RewindButton() : base(false)
		{
			var background = NSColor.FromRgb(0.339f, 0.241f, 0.006f);
			var hoverBackground = NSColor.FromRgb(0.526f, 0.367f, 0.013f);
			SetPainter(r => Draw(r, background), ControlState.Normal);
			SetPainter(r => Draw(r, hoverBackground), ControlState.MouseOver);
			SetPainter(r => Draw(r, hoverBackground), ControlState.Pressed);
		}

		public override CGSize IntrinsicContentSize
		{
			get { return new CGSize(30, 30); }
		}

		private static void Draw(CGRect rect, NSColor background)
		{
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();

			// The ring is a twentieth of the width, 1.5 points at 30 wide. The oval is inset by
			// half of that so the stroke stays inside rect.
			var thickness = rect.Width/20.0f;

			var circle = new NSBezierPath {LineWidth = thickness};
			circle.AppendPathWithOvalInRect(rect.Inset(thickness/2, thickness/2));
			background.SetFill();
			circle.Fill();
			NSColor.FromRgb(0.994f, 0.683f, 0.036f).SetStroke();
			circle.Stroke();

			// For a 30 by 30 rect this leaves a 15 by 8.4 area for the icon.
			Icons.DrawRewind(rect.Inset(rect.Width*0.25f, rect.Height*0.36f), Colors.White, true);

			context.RestoreState();
		}
	}
}
