/*
 * Radio-style button that draws a circle as tall as the view, with a label aligned to the view's
 * right edge. The selected state fills the circle blue with a white centre dot. Title reads and
 * writes the label text, and the reported size grows with the label width.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class RadioButton : Button
	{
		#region Private Constants
		private readonly TextBlock _label = new TextBlock
		{
			FontSize = 15,
			TextColor = Colors.Grey,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		#endregion

		#region Constructors
		public RadioButton() : base(true)
		{
			SetPainter(Draw, ControlState.Normal);
			SetPainter(DrawHover, ControlState.MouseOver);
			SetPainter(DrawSelected, ControlState.Selected);
			AddSubview(_label);
			this.AddConstraints(
				_label.WithSameRight(this),
				_label.WithSameCenterY(this).WithMultiplier(0.9f)
			);

		}
		#endregion

		#region Overrides
		/// <summary>
		/// 26 is the circle's width at the 26-point height and 5 is a gap, so a 60-point-wide label
		/// gives a size of 91 by 26.
		/// </summary>
		public override CGSize IntrinsicContentSize => new CGSize(_label.IntrinsicContentSize.Width + 26 + 5, 26);

		public override string Title
		{
			get { return _label.StringValue; }
			set { _label.StringValue = value; InvalidateIntrinsicContentSize(); }
		}

		#endregion
		#region Private Methods
		private void Draw(CGRect rect)
		{
			DrawCircle(Colors.GreyLight, Colors.White, rect.Height);
		}
		private void DrawHover(CGRect rect)
		{
			DrawCircle(Colors.Grey, Colors.White, rect.Height);
		}
		private void DrawSelected(CGRect rect)
		{
			DrawCircle(Colors.Grey, Colors.Blue, rect.Height);
		}

		private static void DrawCircle(NSColor strokeColor, NSColor fillColor, nfloat diameter)
		{
			var circle = new NSBezierPath {LineWidth = 1f};
			// The oval is inset by 1 on each side so the 1-point stroke is not clipped at the view
			// edge. Filling after stroking paints over the inner half of the stroke.
			circle.AppendPathWithOvalInRect(new CGRect(1, 1, diameter-2, diameter-2));
			strokeColor.SetStroke();
			circle.Stroke();
			fillColor.SetFill();
			circle.Fill();

			// Now draw inner circle
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();

			// With a diameter of 26 the shift is 6.5 and the inner oval spans 7.5 to 18.5. That
			// makes an 11-point dot centred on 13, the middle of the outer circle.
			context.TranslateCTM(diameter/4, diameter/4);

			var circle2 = new NSBezierPath {LineWidth = 1f};
			circle2.AppendPathWithOvalInRect(new CGRect(1, 1, diameter / 2 - 2, diameter / 2 - 2));
			Colors.Clear.SetStroke();
			Colors.White.SetFill();
			circle2.Fill();

			context.RestoreState();

		}

		#endregion
    }
}
