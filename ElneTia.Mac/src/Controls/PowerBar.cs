/*
 * Horizontal gauge built from subviews: a filled bar sized to CurrentPercentage, a 3-point target
 * mark and an optional translucent average ball. Each percentage setter stores its value and calls
 * UpdateNeedsDisplay. That marks the view and its subviews for redraw and runs Layout at once, so
 * the frames follow the new values without waiting for the next layout pass. Percentages are read
 * on a 0 to 100 scale against Bounds.Width.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Client;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Controls
{
	public class PowerBar : View
	{
		private readonly View _bar;
		private readonly View _averageBall;
		private readonly View _targetMark;
		private double _currentPercentage;
		private double _targetPercentage;
		private double _averagePercentage;

		public PowerBar()
		{
			_bar = new View();
			_averageBall = new PaintedView(
				r => Shapes.DrawIconCircleClosed(Colors.White.ColorWithAlphaComponent(0.7f), r.Height));
			_targetMark = new PaintedView(
				r => Shapes.DrawVerticalLine(r.Location, Colors.White, r.Height, 3f));

			// The order of adding sets the stacking: the ball is drawn above the mark, and the
			// mark above the bar.
			AddSubview(_bar);
			AddSubview(_targetMark);
			AddSubview(_averageBall);
		}

		/// <summary>
		/// Casts Colors.ReadableShadow under the content.
		/// </summary>
		public bool IsShadowed
		{
			get { return Shadow != null; }
			set { Shadow = value ? Colors.ReadableShadow : null; }
		}

		/// <summary>
		/// The default width is 200 points; the height comes from constraints.
		/// </summary>
		public override CGSize IntrinsicContentSize => new CGSize(200, NoIntrinsicMetric);

		public double CurrentPercentage
		{
			get => _currentPercentage;
			set
			{
				_currentPercentage = value;
				UpdateNeedsDisplay();
			}
		}

		public NSColor BarColor
		{
			get => _bar.BackgroundColor;
			set => _bar.BackgroundColor = value;
		}

		public double TargetPercentage
		{
			get => _targetPercentage;
			set
			{
				_targetPercentage = value;
				UpdateNeedsDisplay();
			}
		}

		public bool ShowAverage
		{
			get => !_averageBall.Hidden;
			set
			{
				_averageBall.Hidden = !value;
				UpdateNeedsDisplay();
			}
		}

		public double AveragePercentage
		{
			get => _averagePercentage;
			set
			{
				_averagePercentage = value;
				UpdateNeedsDisplay();
			}
		}

		public override void Layout()
		{
			base.Layout();

			// With width 200, a CurrentPercentage of 30 gives a bar 60 wide that starts at x 0.
			_bar.Frame = new CGRect(0, 0, CalculateBarWidth(), Bounds.Height);
			_targetMark.Frame = new CGRect(CalculateTargetMarkPosition(), 0, 3, Bounds.Height);
			_averageBall.Frame = new CGRect(CalculateAverageBallPosition(), 0, Bounds.Height, Bounds.Height);
		}

		private void UpdateNeedsDisplay()
		{
			NeedsDisplay = true;
			foreach (var v in Subviews)
			{
				v.NeedsDisplay = true;
			}
			Layout();
		}

		private nfloat CalculateBarWidth()
		{
			return (nfloat)(CurrentPercentage / 100.0 * Bounds.Width);
		}

		private nfloat CalculateTargetMarkPosition()
		{
			// Subtracting the mark's width makes it end at the target point: 50% of 200 gives x
			// 97, so the mark spans 97 to 100.
			return (nfloat)(TargetPercentage / 100.0 * Bounds.Width) - 3;
		}

		private nfloat CalculateAverageBallPosition()
		{
			// This centres the ball on the average using the bar height, which Layout uses as the
			// ball's width. For example, with height 20, 50% of 200 gives x = 90.
			return (nfloat)(AveragePercentage / 100.0 * Bounds.Width) - (Bounds.Height / 2);
		}
	}
}
