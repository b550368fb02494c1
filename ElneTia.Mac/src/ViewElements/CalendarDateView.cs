/*
 * Shows the weekday name above a short month-and-day label in a vertical stack. Today is marked by
 * recolouring the date label, and past days by fading both labels. A one-point vertical line is
 * drawn at the right edge of each redrawn area.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.ViewElements
{
	public class CalendarDateView : NSStackView
	{
		readonly TextBlock _dayText = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 12, TextColor = Colors.GreyLight, TranslatesAutoresizingMaskIntoConstraints = false };
		readonly TextBlock _dateText = new TextBlock { FontFamily = "SFUIDisplay-Bold", FontSize = 16, TextColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
		readonly NSColor _defaultTextColor;
		DateTime _date;

		public CalendarDateView()
		{
			// The date label's starting colour is kept so IsToday can restore it and detect a
			// change.
			_defaultTextColor = _dateText.TextColor;

			Alignment = NSLayoutAttribute.Left;

			EdgeInsets = new NSEdgeInsets(5, 10, 5, 10);
			Orientation = NSUserInterfaceLayoutOrientation.Vertical;
			Spacing = 2;

			AddView(_dayText, NSStackViewGravity.Top);
			AddView(_dateText, NSStackViewGravity.Top);
		}

		public DateTime Date
		{
			get => _date;
			set
			{
				_date = value;
				// Both strings follow the current culture, e.g. "Monday" and "Mar 4", since "d"
				// has no leading zero.
				_dayText.StringValue = value.ToString("dddd");
				_dateText.StringValue = value.ToString("MMM d");
			}
		}

		public bool IsToday
		{
			// Today is inferred by reference: any colour object other than the captured default
			// counts as today.
			get => !ReferenceEquals(_defaultTextColor, _dateText.TextColor);
			set => _dateText.TextColor = value ? Colors.Green : _defaultTextColor;
		}

		public bool IsPast
		{
			// Only the date label is read; the setter writes both labels together, 0.2 when past
			// and 1.0 otherwise.
			get => _dateText.AlphaValue < 1.0f;
			set => _dayText.AlphaValue = _dateText.AlphaValue =
				(nfloat)(value ? 0.2f : 1.0f);
		}

		public override void DrawRect(CGRect dirtyRect)
		{
			base.DrawRect(dirtyRect);

			// The line is placed from the dirty rect, not the bounds, one point in from its right
			// edge.
			Shapes.DrawVerticalLine(new CGPoint(dirtyRect.Right - 1, dirtyRect.Top),
				Colors.CharcoalLight, dirtyRect.Height);
		}
	}
}
