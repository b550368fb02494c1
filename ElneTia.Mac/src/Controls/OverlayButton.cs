/*
 * Paints a fixed 125 by 36 rounded pill filled according to the control state, with the button's
 * Title centred inside it in 14-point Helvetica Neue. The idle painter passes Normal, while the
 * hover and selected painters both pass MouseOver and so share the grey fill.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class OverlayButton : Button
	{
		#region Constructors

		public OverlayButton() : base(false)
		{
			SetPainter(_ => Draw(ControlState.Normal), ControlState.Normal);
			SetPainter(_ => Draw(ControlState.MouseOver), ControlState.MouseOver);
			SetPainter(_ => Draw(ControlState.MouseOver), ControlState.Selected);
		}

		#endregion

		#region Private Methods

		private void Draw(ControlState state)
		{
			// Width and height are constants, so the shape does not follow the view's bounds.
			const float width = 125;
			const float height = 36;

			var context = UIGraphics.GetCurrentContext();

			var bezier = new UIBezierPath();
			// Each end is a semicircle of radius 18, half the height. Control points 8.06 in from
			// each corner approximate a quarter circle, since 18 × 0.5523 ≈ 9.94 and 18 − 9.94 =
			// 8.06. The value 106.99 is 125 − 18.01.
			bezier.MoveTo(new CGPoint(0, 18));
			bezier.AddCurveToPoint(new CGPoint(18.01f, 0), new CGPoint(0, 8.06f), new CGPoint(8.06f, 0));
			bezier.AddLineTo(new CGPoint(106.99f, 0));
			bezier.AddCurveToPoint(new CGPoint(width, 18), new CGPoint(116.94f, 0), new CGPoint(width, 8.06f));
			bezier.AddLineTo(new CGPoint(width, 18));
			bezier.AddCurveToPoint(new CGPoint(106.99f, height), new CGPoint(width, 27.94f), new CGPoint(116.94f, height));
			bezier.AddLineTo(new CGPoint(18.01f, height));
			bezier.AddCurveToPoint(new CGPoint(0, 18), new CGPoint(8.06f, height), new CGPoint(0, 27.94f));
			bezier.AddLineTo(new CGPoint(0, 18));
			bezier.ClosePath();
			bezier.UsesEvenOddFillRule = true;

			if (state == ControlState.MouseOver)
			{
				Colors.Grey.SetFill();
			}
			else if (state == ControlState.Selected)
			{
				Colors.CharcoalDark.SetFill();
			}
			else
			{
				Colors.CharcoalLight.SetFill();
			}
			bezier.Fill();

			var textRect = new CGRect(0, 8, width, 20);
			var drawString = Title;
			Colors.GreyLighter.SetFill();

			var stringAttributes = new UIStringAttributes
			{
				Font = UIFont.FromName("HelveticaNeue", 14f),
				ForegroundColor = Colors.GreyLighter
			};

			var textStyle = new NSMutableParagraphStyle
			{
				Alignment = UITextAlignment.Center
			};

			stringAttributes.ParagraphStyle = textStyle;

			// The measured height only centres the text vertically within textRect. A
			// 17-point-high title is drawn at y = 8 + (20 − 17) / 2 = 9.5.
			var textHeight = new NSString(drawString).GetBoundingRect(new CGSize(textRect.Width, nfloat.MaxValue),
				NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttributes).Height;
			context.SaveState();
			// Clipping to textRect cuts off wrapped lines that do not fit in the 20-point band.
			context.ClipToRect(textRect);

			new NSString(drawString).DrawString(
				new CGRect(textRect.GetMinX(), textRect.GetMinY() + (textRect.Height - textHeight) / 2, textRect.Width,
					textHeight),
				UIFont.FromName("HelveticaNeue", 14f), UILineBreakMode.WordWrap, UITextAlignment.Center);

			context.RestoreState();
		}

		#endregion
	}
}
