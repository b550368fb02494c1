/*
 * Builds a plan calendar: a fixed 29-point header strip naming the weekdays, above a vertical
 * stack that receives one PlanWeek row per week model. AddWeeks numbers the weeks from 1 in array
 * order and fills each row's hours, description, tips and day tiles. ClearWeeks removes and
 * disposes the stacked rows so the calendar can be refilled. The header splits its width into
 * eight equal columns and leaves the first one blank, matching the one-eighth summary column that
 * each week draws at its left.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using JetBrains.Annotations;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public class PlanCalendar : View
	{
		private readonly VerticalStackView _stack = new VerticalStackView { TranslatesAutoresizingMaskIntoConstraints = false };

		public PlanCalendar()
		{
			var header = new PaintedView(DrawHeader) { TranslatesAutoresizingMaskIntoConstraints = false };

			AddSubview(header);
			AddSubview(_stack);

			this.AddConstraints(
				header.WithSameLeft(this),
				header.AtTopOf(this),
				header.AtRightOf(this),
				header.Height().EqualTo(29)
			);

			this.AddConstraints(
			    _stack.WithSameLeft(header),
				_stack.Below(header),
				_stack.WithSameRight(header),
				_stack.WithSameBottom(this)
			);
		}

		#region Methods

		public void ClearWeeks()
		{
			foreach (var subview in _stack.Subviews)
			{
				subview.RemoveFromSuperview();
				subview.Dispose();
			}
		}

		public void AddWeeks(PlanCalendarWeekModel[] models)
		{
			var textService = AppDelegate.Accessor.Get<ITextService>();

			for (var i = 0; i < models.Length; i++)
			{
				var model = models[i];
				var week = new PlanWeek { Number = i + 1 };
				model.RegisterWith(week);
				
				week.Summary.Hours = model.Duration.ToString(@"h\:mm");
				// A null description or null tips text is replaced by an empty string before the
				// HTML is stripped.
				week.Tips.PlanDescription = textService.StripHtml(model.Description?.Trim() ?? string.Empty);
				week.Tips.Value = textService.StripHtml(model.Tips?.Trim() ?? string.Empty);

				foreach (var workouts in model.Workouts)
					week.AddDays(workouts.Value, workouts.Key);

				_stack.AddSubview(week);
			}
		}

		private static void DrawHeader(CGRect bounds)
		{
			var days = new[] { "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday" };

			var gr = UIGraphics.GetCurrentContext();
			// Eight columns hold seven days: with an 800-point header, dayWidth is 100, Monday
			// takes x 100–200 and Sunday takes 700–800, leaving the first column above the week
			// summaries empty.
			var dayWidth = bounds.Width / (days.Length + 1);
			var left = dayWidth;

			var attributes = new UIStringAttributes
			{
				Font = UIFont.FromName("SFUIDisplay-Bold", 11),
				ForegroundColor = Colors.GreyLight,
				ParagraphStyle = new NSMutableParagraphStyle { Alignment = UITextAlignment.Center },
				VerticalAlignment = NSTextBlockVerticalAlignment.Middle
			};

			for (var i = 0; i < days.Length; i++)
			{
				var day = days[i];
				var rect = new CGRect(left + dayWidth * i, -3, dayWidth, bounds.Height);
				// Each name is clipped to its own column so a long name cannot draw into the next
				// one; restoring the state drops that clip before the next day is drawn.
				gr.SaveState();
				gr.ClipToRect(rect);

				new NSString(day).DrawString(rect, attributes);

				gr.RestoreState();
			}

			Shapes.DrawHorizontalLine(new CGPoint(0, bounds.Height - 1), Colors.GreyLight, bounds.Width);
		}

		#endregion
	}
}
