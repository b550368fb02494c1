/*
 * Shows a planned activity's duration, distance and TSS as three stats in a horizontal stack. Each
 * setter stores its value, updates the stat text and sets the stat's visibility priority, so a
 * null value lets the stack hide that stat. The distance text is refreshed from both Distance and
 * IsMetric, so the two can be set in either order.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;

namespace ElneTia.Mac.ViewElements
{
	public class PlannedActivityModalSubHeader : PaintedView
	{
		private readonly NSStackView _stack;

		private double? _distance;
		private TimeSpan? _duration;
		private bool _isMetric;
		private int? _tss;

		/// <summary>
		/// The three stats in one row from the left edge, centred vertically; each shows "--" until
		/// its value is set.
		/// </summary>
		public PlannedActivityModalSubHeader()
		{
			DurationStat = new WorkoutStat("DURATION") { Value = "--", TranslatesAutoresizingMaskIntoConstraints = false };
			DistanceStat = new WorkoutStat("DISTANCE") { Value = "--", TranslatesAutoresizingMaskIntoConstraints = false };
			TssStat = new WorkoutStat("TSS") { Value = "--", TranslatesAutoresizingMaskIntoConstraints = false };

			_stack = new NSStackView { Orientation = NSUserInterfaceLayoutOrientation.Horizontal, Spacing = 50, TranslatesAutoresizingMaskIntoConstraints = false };
			_stack.AddView(DurationStat, NSStackViewGravity.Leading);
			_stack.AddView(DistanceStat, NSStackViewGravity.Leading);
			_stack.AddView(TssStat, NSStackViewGravity.Leading);

			AddSubview(_stack);
			AddConstraints(_stack.WithSameLeft(this), _stack.WithSameCenterY(this));
		}

		private WorkoutStat DurationStat
		{
			get;
		}

		private WorkoutStat DistanceStat
		{
			get;
		}

		private WorkoutStat TssStat
		{
			get;
		}

		public double? Distance
		{
			get => _distance;

			set
			{
				_distance = value;
				RefreshDistanceValue();
				SetVisibility(DistanceStat, value.HasValue);
			}
		}

		public TimeSpan? Duration
		{
			get => _duration;

			set
			{
				_duration = value;
				// Uses TimeSpan's default text, e.g. ninety minutes shows as 01:30:00.
				DurationStat.Value = value?.ToString() ?? "--";
				SetVisibility(DurationStat, value.HasValue);
			}
		}

		public bool IsMetric
		{
			get => _isMetric;

			set
			{
				_isMetric = value;
				RefreshDistanceValue();
				DistanceStat.Title = value ? "METERS" : "YARDS";
			}
		}

		public int? Tss
		{
			get => _tss;

			set
			{
				_tss = value;
				TssStat.Value = value?.ToString() ?? "--";
				SetVisibility(TssStat, value.HasValue);
			}
		}


		private void SetVisibility(WorkoutStat stat, bool visible)
		{
			// A priority of 1000 keeps the stat shown, and 0 lets the stack hide it.
			float priority = visible ? 1000 : 0;
			_stack.SetVisibilityPriority(priority, stat);
		}

		private void RefreshDistanceValue()
		{
			if (_distance == null)
			{
				DistanceStat.Value = "--";
				return;
			}

			// Rounds to a whole number without converting units, e.g. 1234.6 shows 1235; only the
			// title switches between meters and yards.
			DistanceStat.Value = ((int)Math.Round((double)_distance)).ToString();
		}
	}
}
