/*
 * A percentage stepper with a 26-point arrow button at each edge and a black box between them
 * showing the value as "N%". Value stays within 0 to 200 inclusive, and any assignment outside
 * that range is ignored. An accepted assignment triggers a redraw and a "Value" property-change
 * notification. Enabled dims the whole control to 10% opacity and enables or disables both buttons
 * together. The box is drawn from the buttons' current frames, so its size follows the layout
 * produced by the constructor's constraints.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
	public class RideIntensityStepper : PaintedView
	{
		bool _enabled;
		int _value;

		public bool Enabled {
			get { return _enabled; }
			set {
				_enabled = value;
				// A disabled stepper stays visible but faint, at alpha 0.1.
				AlphaValue = (nfloat) (value ? 1f : 0.1f);
				DecreaseButton.Enabled = IncreaseButton.Enabled = value;
			}
		}

		public int Value {
			get { return _value; }
			set {
				// An out-of-range value is dropped silently. For example, clicking increase at 200
				// assigns 201, which returns here with no redraw and no notification.
				if (value < 0 || value > 200)
					return;
				
				_value = value;
				NeedsDisplay = true;
				OnPropertyChanged("Value");
			}
		}

		/// <summary>
		/// A 26-point button at each end, the value box between them; each click moves the value by
		/// one percent.
		/// </summary>
		public RideIntensityStepper()
		{
			SetPainter(Draw);

			DecreaseButton = new IntensityButton((color, origin, scale) => Shapes.DrawDownArrowTriangle(color, origin, scale)) { TranslatesAutoresizingMaskIntoConstraints = false };
			IncreaseButton = new IntensityButton((color, origin, scale) => Shapes.DrawUpArrowTriangle(color, origin, scale)) { TranslatesAutoresizingMaskIntoConstraints = false };
			// Both handlers go through the Value setter, so the range check applies to clicks.
			// Decreasing from 0 yields -1, which is discarded.
			DecreaseButton.Activated += (sender, e) => Value--;
			IncreaseButton.Activated += (sender, e) => Value++;

			AddSubview(DecreaseButton);
			AddSubview(IncreaseButton);

			this.AddConstraints(
				DecreaseButton.WithSameLeft(this),
				DecreaseButton.WithSameTop(this),
				DecreaseButton.WithSameBottom(this),
				DecreaseButton.Width().EqualTo(26),
				IncreaseButton.WithSameRight(this),
				IncreaseButton.WithSameTop(this),
				IncreaseButton.WithSameBottom(this),
				IncreaseButton.Width().EqualTo(26));
		}

		public NSButton DecreaseButton { get; }

		public NSButton IncreaseButton { get; }

		void Draw(CGRect frame)
		{
			CGContext g = UIGraphics.GetCurrentContext();
			g.SaveState();

			//// Clip To Frame
			g.ClipToRect(frame);

			//// Translation 
			g.TranslateCTM(frame.X, frame.Y);

			// // Draw TextBox
			DrawIntensityStepperTextBox();

			g.RestoreState();
		}

		void DrawIntensityStepperTextBox()
		{
			CGContext g = UIGraphics.GetCurrentContext();

			Colors.Black.SetFill();
			// The box spans the gap between the buttons. In a 120-point-wide stepper it runs from
			// x = 26 to x = 94, which is 68 points wide and the full height.
			UIBezierPath.FromRect(new CGRect(DecreaseButton.Frame.Right, 0, IncreaseButton.Frame.Left - DecreaseButton.Frame.Right, Bounds.Height)).Fill();

			var textRect = new CGRect(DecreaseButton.Frame.Right, 0f, IncreaseButton.Frame.Left - DecreaseButton.Frame.Right, Bounds.Height);

			Colors.White.SetFill();
			var textContent = $"{Value}%";
			var stringAttributes = new UIStringAttributes
			{
				Font = UIFont.FromName("SFUIDisplay-Regular", 13),
				ForegroundColor = Colors.White,
				ParagraphStyle = new NSMutableParagraphStyle
				{
					Alignment = UITextAlignment.Center
				},
			};
			// The text height is measured only to center it vertically. For a 30-point box and
			// 16-point-tall text, the text rectangle starts at y = (30 - 16) / 2 = 7.
			var contentHeight =new NSString(textContent).GetBoundingRect(
				new CGSize(textRect.Width, nfloat.MaxValue), NSStringDrawingOptions.UsesLineFragmentOrigin, stringAttributes).Height;

			g.SaveState();
			// The clip keeps any text that overflows inside the box, leaving the buttons
			// untouched.
			g.ClipToRect(textRect);
			new NSString(textContent).DrawString(new CGRect(textRect.GetMinX(), textRect.GetMinY() + (textRect.Height - contentHeight)/2f, textRect.Width, contentHeight),
				UIFont.FromName("SFUIDisplay-Regular", 13), UILineBreakMode.WordWrap, UITextAlignment.Center, 0, null);
			g.RestoreState();
		}

		/// <summary>
		/// A stepper button that paints an arrow through the supplied delegate at origin (6, 6) and
		/// scale 0.3, changing the background for hover and press.
		/// </summary>
		class IntensityButton : Button
		{
			readonly Action<NSColor, CGPoint, float> _drawArrow;

			public IntensityButton(Action<NSColor, CGPoint, float> drawArrow) : base(false, false)
			{
				_drawArrow = drawArrow;

				SetPainter(r => Draw(r, ControlState.Normal), ControlState.Normal);
				SetPainter(r => Draw(r, ControlState.MouseOver), ControlState.MouseOver);
				SetPainter(r => Draw(r, ControlState.Pressed), ControlState.Pressed);
			}

			void Draw(CGRect frame, ControlState state)
			{
				// The arrow is white on hover and press; only the normal state dims it to the
				// lighter grey.
				var arrowColor = Colors.White;
				if (state == ControlState.MouseOver)
					BackgroundColor = Colors.Grey;
				else if (state == ControlState.Pressed)
					BackgroundColor = Colors.CharcoalLight;
				else {
					BackgroundColor = Colors.CharcoalLight;
					arrowColor = Colors.GreyLighter;
				}

				_drawArrow(arrowColor, new CGPoint(6, 6), 0.3f);
			}
		}
	}
}
