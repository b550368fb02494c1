/*
 * Shows a semi-transparent bar summarizing an interval. It has a title stack with name and time,
 * followed by five Stat views, each a large value above a small caption. CreateUniformLayout
 * places these views in one row, with spacers constrained to equal widths between them, so
 * leftover horizontal space is shared evenly among the gaps. The row is inset 20 points on each
 * side and centered vertically.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;
using static ElneTia.Mac.PaintCode.Base.UIColor;
using static ElneTia.Mac.PaintCode.Base.UIFont;

namespace ElneTia.Mac.Views
{
	public class RideIntervalSummaryView : View
	{
		public const int DefaultHeight = 103;

		public TextBlock NameText { get; } = new TextBlock
		{
			FontFamily = "SFUIDisplay-Bold",
			FontSize = (float)16,
			TextColor = Colors.GreyLight
		};
		public TextBlock TimeText { get; } = new TextBlock
		{
			FontSize = (float)16,
			TextColor = Colors.GreyLight
		};
		public Stat AveragePower { get; } = new Stat("POWER");
		public Stat Cadence { get; } = new Stat("CADENCE");
		public Stat HeartRate { get; } = new Stat("HEART");
		public Stat TargetPower { get; } = new Stat("TARGET");
		public Stat TargetDifference { get; } = new Stat("DIFF");

		public RideIntervalSummaryView()
		{
			BackgroundColor = Colors.Charcoal.ColorWithAlpha(.9F);

			var titleStack = new VerticalStackView();
			titleStack.AddSubviews(NameText, TimeText);
			// The argument order sets the left-to-right order: title, power, target, diff, heart,
			// cadence.
			var layout = CreateUniformLayout(titleStack, AveragePower, TargetPower, TargetDifference, HeartRate, Cadence);
			AddSubview(layout);
			this.AddConstraints(
				layout.AtLeftOf(this, 20F),
				layout.WithSameCenterY(this),
				layout.AtRightOf(this, 20F));
		}

		/// <summary>
		/// This constructor adds no subviews or constraints, so the stat views are not laid out
		/// when an instance is created this way.
		/// </summary>
		public RideIntervalSummaryView(IntPtr ptr) : base(ptr)
		{
		}

		#region Stat

		public class Stat : View
		{
			#region Properties

			/// <summary>
			/// Value reads and writes the large number's text directly.
			/// </summary>
			public string Value
			{
				get { return _value.StringValue; }
				set { _value.StringValue = value; }
			}

			#endregion //Properties

			private readonly TextBlock _value = new TextBlock
			{
				FontFamily = "SFUIDisplay-Bold",
				FontSize = (float)48,
				TextColor = Colors.White,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			public Stat(string title)
			{
				var titleLayout = new TextBlock
				{
					FontFamily = "SFUIDisplay-Bold",
					FontSize = 16F,
					StringValue = title,
					TextColor = Colors.Grey,
					TranslatesAutoresizingMaskIntoConstraints = false
				};

				AddSubview(_value);
				AddSubview(titleLayout);

				this.AddConstraints(
					_value.WithSameLeft(this),
					_value.WithSameTop(this),
					_value.WithSameRight(this));

				this.AddConstraints(
					titleLayout.WithSameLeft(this),
					titleLayout.Below(_value),
					titleLayout.WithSameRight(this),
					titleLayout.WithSameBottom(this));
			}
		}

		#endregion //Stat

		/// <summary>
		/// For views a, b and c the row is: a pinned left, spacer s0, b, spacer s1 with the same
		/// width as s0, then c pinned right. There are n−1 spacers for n views. A single view is
		/// pinned on both sides with no spacer, and an empty array returns an empty root.
		/// </summary>
		private static NSView CreateUniformLayout(params NSView[] views)
		{
			var rootView = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
			NSView lastSpacer = null;
			for (var i = 0; i < views.Length; i++)
			{
				// set up the view
				var view = views[i];
				// The flag is cleared here because callers may pass views created with
				// autoresizing still on, such as the title stack.
				view.TranslatesAutoresizingMaskIntoConstraints = false;
				rootView.AddSubview(view);

				// force to right of last element or left of parent
				if (lastSpacer == null)
				{
					rootView.AddConstraints(
						view.WithSameLeft(rootView));
				}
				else
				{
					rootView.AddConstraints(
						view.ToRightOf(lastSpacer));
				}

				// force a height
				rootView.AddConstraints(
					view.WithSameTop(rootView),
					view.Height().LessThanOrEqualTo().HeightOf(rootView));

				// if this is the last element, bind it to the parent
				if (i == views.Length - 1)
				{
					rootView.AddConstraints(
						view.WithSameRight(rootView));
				}
				// otherwise add a spacer
				else
				{
					var spacer = new NSView { TranslatesAutoresizingMaskIntoConstraints = false };
					rootView.AddSubview(spacer);
					rootView.AddConstraints(
						spacer.ToRightOf(view));
					// Each new spacer copies the width of the one before, which chains all spacers
					// to one equal width.
					if (lastSpacer != null)
					{
						rootView.AddConstraints(spacer.WithSameWidth(lastSpacer));
					}
					lastSpacer = spacer;
				}
			}

			return rootView;
		}
	}
}
