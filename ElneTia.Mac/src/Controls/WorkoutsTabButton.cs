/*
 * A 26-point-tall tab button whose title is a centered text block inset 6 points on each side. Its
 * Normal, MouseOver and Pressed painters all draw through one method. That method turns the text
 * white when the tab is selected or not in Normal, and grey otherwise. A selected tab is
 * underlined with a 2-point blue bar.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Extensions;
using icons = ElneTia.Mac.ViewElements.Icons;
using shapes = ElneTia.Mac.ViewElements.Shapes;
using PC = ElneTia.Mac.PaintCode;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class WorkoutsTabButton : Base.Button
	{
		readonly TextBlock _text = new TextBlock
		{
			Alignment = NSTextAlignment.Center,
			FontSize = 16,
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public WorkoutsTabButton() : base(false, false)
		{
			AddSubview(_text);
			this.AddConstraints(
				_text.AtLeftOf(this, 6),
				_text.WithSameTop(this),
				_text.AtRightOf(this, 6)
			);

			SetPainter((_) => Draw(ControlState.Normal), ControlState.Normal);
			SetPainter((_) => Draw(ControlState.MouseOver), ControlState.MouseOver);
			SetPainter((_) => Draw(ControlState.Pressed), ControlState.Pressed);
		}

		/// <summary>
		/// The width is left to constraints. Only the height is fixed.
		/// </summary>
		public override CGSize IntrinsicContentSize { get { return new CGSize(NoIntrinsicMetric, 26);} }

		public override string Title
		{
			get { return _text.StringValue; }
			// The button redraws only when the title actually changes.
			set { if (_text.StringValue != value) { _text.StringValue = value; NeedsDisplay = true; } }
		}

		void Draw(ControlState state)
		{
			_text.TextColor = Selected || state != ControlState.Normal ? Colors.White : Colors.GreyLight;
			if (Selected)
			{
				// The bar starts at the text frame's Bottom edge, inset 3 points on each side, so
				// its width is the text width minus 6.
				shapes.DrawRectangle(new CGRect(_text.Frame.Left + 3, _text.Frame.Bottom, _text.Frame.Width - 6, 2), Colors.Blue);
			}
		}
	}
}
