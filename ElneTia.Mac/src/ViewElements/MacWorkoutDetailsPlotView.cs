/*
 * Plot view with a floating tracker panel of four rows: time, target, power and interval. Each row
 * shows a grey label, a clipped run of dots and a bold value. The label and value text blocks are
 * public so that callers can fill in the values. SetTrackerPosition moves the panel by setting its
 * frame directly and then asks for a redraw.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.Controls;
using ElneTia.Mac.PaintCode.Base;

namespace ElneTia.Mac.ViewElements
{
	public class MacWorkoutDetailsPlotView : MacPlotView
	{
		/// <summary>
		/// A run of leader dots long enough to fill any row. TrackerLineItem clips it to the space
		/// between the label and the value.
		/// </summary>
		const string dots = "......................";
		public const double TrackerWidth = 140;

		/// <summary>
		/// The panel is semi-transparent white and frame-positioned rather than constrained, which
		/// is why SetTrackerPosition can set its Frame.
		/// </summary>
		public VerticalStackView Tracker { get; } = new VerticalStackView(10, false, new NSEdgeInsets(8, 8, 8, 8)) {
			BackgroundColor = Colors.White.ColorWithAlpha(.9f),
			TranslatesAutoresizingMaskIntoConstraints = true,
		};

		public MacWorkoutDetailsPlotView()
		{
			TimeLabel = new TrackerLabel("Time");
			TargetFtpLabel = new TrackerLabel("Target");
			TargetWattsLabel = new TrackerLabel("Power");
			IntervalDurationLabel = new TrackerLabel("Interval");
			TimeText = new TrackerValue();
			TargetFtpText = new TrackerValue();
			TargetWattsText = new TrackerValue();
			IntervalDurationText = new TrackerValue();

			Tracker.AddSubviews(
				new TrackerLineItem(TimeLabel, TimeText),
				new TrackerLineItem(TargetFtpLabel, TargetFtpText),
				new TrackerLineItem(TargetWattsLabel, TargetWattsText),
				new TrackerLineItem(IntervalDurationLabel, IntervalDurationText)
			);

			AddSubview(Tracker);

			Colors.White.GetRgba(out var r, out var g, out var b, out var a);
		}

		public TextBlock TimeLabel { get; }
		public TextBlock TargetFtpLabel { get; }
		public TextBlock TargetWattsLabel { get; }
		public TextBlock IntervalDurationLabel { get; }

		public TextBlock TimeText { get; }
		public TextBlock TargetFtpText { get; }
		public TextBlock TargetWattsText { get; }
		public TextBlock IntervalDurationText { get; }

		public void SetTrackerPosition(double position)
		{
			// The left edge sits at the given position with a fixed width of 140. The height comes
			// from the fitting size, and y plus height ends 50 points short of Bounds.Bottom.
			Tracker.Frame = new CGRect(
				position,
				Bounds.Bottom - Tracker.FittingSize.Height - 50,
				TrackerWidth,
				Tracker.FittingSize.Height
			);
			// Requests a redraw of both the plot and the panel after the move.
			InvalidatePlot(false);
			Tracker.NeedsDisplay = true;
		}

		/// <summary>
		/// One tracker row. The label is pinned left, the value is pinned right, and the dots
		/// stretch across the gap between them.
		/// </summary>
		public class TrackerLineItem : NSView
		{
			public TrackerLineItem(NSView label, NSView value)
			{
				label.TranslatesAutoresizingMaskIntoConstraints = false;
				value.TranslatesAutoresizingMaskIntoConstraints = false;
				
				var dots = new TextBlock
				{
					StringValue = MacWorkoutDetailsPlotView.dots,
					TextColor = Colors.Grey,
					TranslatesAutoresizingMaskIntoConstraints = false
				};
				// A compression resistance of 250 lets the dots give up width before the label or
				// value does. Clipping cuts the run off instead of wrapping it or adding an
				// ellipsis.
				dots.SetContentCompressionResistancePriority(250f, NSLayoutConstraintOrientation.Horizontal);
				dots.Cell.LineBreakMode = NSLineBreakMode.ByClipping;

				this.AddSubview(label);
				this.AddSubview(dots);
				this.AddSubview(value);

				this.AddConstraints(
					label.WithSameLeft(this),
					label.WithSameTop(this),
					label.WithSameBottom(this)
				);

				this.AddConstraints(
					dots.Left().EqualTo(0).RightOf(label),
					dots.Right().EqualTo(0).LeftOf(value),
					dots.WithSameTop(this),
					dots.WithSameBottom(this)
				);

				this.AddConstraints(
					value.WithSameRight(this),
					value.WithSameTop(this),
					value.Left().GreaterThanOrEqualTo(0).RightOf(label),
					value.WithSameBottom(this)
				);
			}
		}


		/// <summary>
		/// Grey caption text for the left side of a row.
		/// </summary>
		public class TrackerLabel : TextBlock
		{
			public TrackerLabel(string text)
			{
				TranslatesAutoresizingMaskIntoConstraints = false;

				StringValue = text;
				TextColor = Colors.Grey;
			}
		}

		/// <summary>
		/// Bold black text for the value on the right side of a row.
		/// </summary>
		public class TrackerValue : TextBlock
		{
			public TrackerValue()
			{
				TranslatesAutoresizingMaskIntoConstraints = false;

				TextColor = Colors.Black;
				FontFamily = "SFUIDisplay-Bold";
			}
		}
	}
}
