/*
 * Lays out one calendar week: a grey tray holding a white summary column in its left eighth and
 * day tiles placed by weekday, plus a tips panel tucked behind the tray. The summary's tips button
 * toggles the panel. Opening it unhides the panel and a 10-point gradient shadow below the tray,
 * and sets the panel's bottom offset to the panel's height so the week grows to show it; closing
 * it reverses all three. Setting Number updates both the summary title and the tips heading.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public class PlanWeek : View
	{
		private readonly View _tray;
		private readonly NSLayoutConstraint _tipsConstraint;
		public int _number;

		public PlanWeek()
		{
			var drawDividerBackground = new Action<CGRect>(r =>
			{
				Shapes.DrawHorizontalLine(new CGPoint(0, r.Height - 1), Colors.GreyLight, r.Width);
			});
			_tray = new PaintedView(drawDividerBackground)
			{
				BackgroundColor = Colors.GreyLighter,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			Summary = new WeekSummary { BackgroundColor = Colors.White, TranslatesAutoresizingMaskIntoConstraints = false };
			Tips = new PlanWeekTips { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };

			{
				var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.GreyLighter))
				{
					Hidden = true,
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				Observable.FromEventPattern(
					h => Summary.TipsButton.Activated += h,
					h => Summary.TipsButton.Activated -= h).Subscribe(_ =>
				{
					if (Tips.Hidden)
					{
						Summary.TipsButton.Title = "- Week Tips";
						dropShadow.Hidden = Tips.Hidden = false;
						// This constraint ties the bottom of Tips to the bottom of the tray, and
						// Tips is also pinned to this view's bottom. A constant equal to the
						// panel's current height lengthens the week by that height, and 0 folds
						// the panel back under the tray.
						_tipsConstraint.Constant = Tips.Frame.Height;
					}
					else
					{
						Summary.TipsButton.Title = "+ Week Tips";
						_tipsConstraint.Constant = 0;
						dropShadow.Hidden = Tips.Hidden = true;
					}
				}).RegisterWith(this);

				// week summary
				_tray.AddSubview(Summary);
				_tray.AddConstraints(
					Summary.WithSameLeft(_tray),
					Summary.WithSameTop(_tray),
					Summary.AtBottomOf(_tray, 1),
					Summary.WithRelativeWidth(_tray, 0.125f),
					Summary.Height().EqualTo(148)
				);

                // Added before the tray so the tray draws over Tips while the panel is collapsed.
                AddSubview(Tips);
				AddSubview(_tray);
				AddSubview(dropShadow);
				this.AddConstraints(
					_tray.WithSameLeft(this),
					_tray.WithSameTop(this),
					_tray.AtRightOf(this)
				);
				this.AddConstraints(
					dropShadow.WithSameLeft(this),
					dropShadow.Below(_tray),
					dropShadow.WithSameRight(this),
					dropShadow.Height().EqualTo(10)
				);
			}

			this.AddConstraints(
				Tips.ToRightOf(Summary),
				Tips.WithSameRight(this),
				Tips.WithSameBottom(this)
			);
			AddConstraint((_tipsConstraint = Tips.AtBottomOf(_tray, 0).ToLayoutConstraints().Single()));

			// Ties ClearDays to this view's registrations, so disposing them removes and disposes
			// every tray subview, the summary included.
			Register(new IDisposable[] { new DelegateDisposable(ClearDays) });
		}

		#region Properties

		public int Number
		{
			get { return _number; }
			set
			{
				if (_number == value)
					return;

				_number = value;
				Summary.Title.StringValue = $"WEEK {value}";
				Tips.WeekNumber = value;
			}
		}

		public WeekSummary Summary { get; }

		public PlanWeekTips Tips { get; }

		#endregion

		#region Methods

		public void AddDays(PlanCalendarWorkoutModel[] models, int dayOfWeek)
		{
			// A day with no workouts gets no tile, and only the first workout of a day is shown.
			if (!models.Any())
				return;

			var day = new PlanSingleWorkoutDay(models.First(), dayOfWeek)
			{
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			_tray.AddSubview(day);
			// The tile's left edge sits at (dayOfWeek + 1)/8 of the tray width. Day 0 starts at
			// 1/8, just right of the summary, and day 6 starts at 7/8, lining up with the calendar
			// header's columns.
			_tray.AddConstraints(
				day.WithSameTop(Summary),
				day.WithSameBottom(Summary),
				day.WithSameWidth(Summary),
				day.Left().EqualTo().RightOf(_tray).WithMultiplier((dayOfWeek + 1) / 8.0f)
			);
		}

		private void ClearDays()
		{
			foreach (var subview in _tray.Subviews)
			{
				subview.RemoveFromSuperview();
				subview.Dispose();
			}
		}

		#endregion
	}
}
