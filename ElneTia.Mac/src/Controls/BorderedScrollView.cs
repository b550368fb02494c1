/*
 * Scroll view with three one-point GreyLight lines, one horizontal and one down each side, all
 * placed from Bounds on every Layout. The IntPtr constructor creates none of these lines, so
 * Layout skips each one that is null.
 */
using CoreGraphics;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.Controls
{
	public class BorderedScrollView : ScrollView
	{
		private readonly bool _borderAtTop;

		private readonly View _horizontalBorder;
		private readonly View _leftBorder;
		private readonly View _rightBorder;

		public BorderedScrollView(bool borderAtTop = false) : base(false)
		{
			_borderAtTop = borderAtTop;
			AddSubview(_horizontalBorder = new View {BackgroundColor = Colors.GreyLight});
			AddSubview(_leftBorder = new View {BackgroundColor = Colors.GreyLight});
			AddSubview(_rightBorder = new View {BackgroundColor = Colors.GreyLight});
		}

		public BorderedScrollView(System.IntPtr ptr) : base(ptr)
		{
		}

		public override void Layout()
		{
			base.Layout();

			var newBounds = Bounds;

			if (_horizontalBorder != null)
			{
				// Top is the rect's minimum Y and Bottom its maximum. For bounds 0,0,300,40
				// without borderAtTop, the line sits at y 39 and is 300 wide.
				_horizontalBorder.Frame = new CGRect(
					newBounds.Left,
					_borderAtTop ? newBounds.Top : newBounds.Bottom - 1,
					newBounds.Width,
					1);
			}

			if (_leftBorder != null)
			{
				_leftBorder.Frame = new CGRect(newBounds.Left, newBounds.Top, 1, newBounds.Height);
			}

			if (_rightBorder != null)
			{
				_rightBorder.Frame = new CGRect(newBounds.Right - 1, newBounds.Top, 1, newBounds.Height);
			}
		}
	}
}
