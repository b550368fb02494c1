/*
 * Builds the minimized workout tile. It has an 80-point plot strip on top and a blue-tinted
 * summary below showing the workout name, total time and interval time. A translucent "Return to
 * Workout" overlay with a close button covers the whole tile; it is shown while the mouse is
 * inside the tile and hidden again when the mouse leaves. RideMinimizedView only hosts the
 * container, sized to fill it. The container forwards the inner text blocks and overlay buttons
 * through properties, so callers can update text and hook up clicks without reaching the internal
 * view classes.
 */
using System;
using AppKit;
using CoreGraphics;
using OxyPlot;
using OxyPlot.Xamarin.Mac;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.ViewElements;
using static ElneTia.Mac.ViewElements.Icons;
using static ElneTia.Mac.PaintCode.Base.UIColor;
using static ElneTia.Mac.PaintCode.Base.UIFont;

namespace ElneTia.Mac.Views
{
	public class RideMinimizedView : View
	{
		#region Properties

		public RideMinimizedViewContainer Button { get; } = new RideMinimizedViewContainer { TranslatesAutoresizingMaskIntoConstraints = false };

		#endregion //Properties

		public RideMinimizedView()
		{
			AddSubview(Button);

			this.AddConstraints(
				Button.SameAs(this));
		}
	}

	public class RideMinimizedViewContainer : Button
	{
		#region Properties

		/// <summary>
		/// These forward to the same TextBlock instances inside _details, so setting text on them
		/// updates the tile directly.
		/// </summary>
		public TextBlock Name => _details.Name;
		public TextBlock Time => _details.Time;
		public TextBlock Interval => _details.Interval;

		/// <summary>
		/// The resume button is the overlay itself, so a click anywhere on the visible overlay
		/// outside the close button counts as resume.
		/// </summary>
		public NSButton ResumeButton => _overlay;
		public NSButton CloseButton => _overlay.CloseButton;

		/// <summary>
		/// The setter ignores null, and it also ignores any model whose PlotView is already set. In
		/// that case the current model stays, even when the rejected model is the one already shown
		/// here.
		/// </summary>
		public PlotModel PlotModel
		{
			get { return _plotView.Model; }
			set
			{
				if (value != null && value.PlotView == null)
					_plotView.Model = value;
			}
		}

		#endregion //Properties

		private readonly PlotView _plotView = new PlotView { TranslatesAutoresizingMaskIntoConstraints = false };

		private readonly DetailsContentView _details = new DetailsContentView { TranslatesAutoresizingMaskIntoConstraints = false };
		/// <summary>
		/// Byte alpha 204 of 255 makes the dark overlay about 80% opaque, so the plot and summary
		/// still show faintly through it. It starts hidden and only appears on hover.
		/// </summary>
		private readonly ReturnToWorkoutView _overlay = new ReturnToWorkoutView
		{
			BackgroundColor = FromByteRGBA(26, 26, 26, 204),
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public RideMinimizedViewContainer() : base(false)
		{
			var summaryView = new View
			{
				BackgroundColor = Colors.Blue.ColorWithAlpha((nfloat).15F),
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			summaryView.AddSubview(_details);
			// The inset is 20 points on the left, top and right but 16 on the bottom, and the
			// summary's height is taken from the details it wraps.
			summaryView.AddConstraints(
				_details.AtLeftOf(summaryView, 20F),
				_details.AtTopOf(summaryView, 20F),
				_details.AtRightOf(summaryView, 20F),
				// force bottom padding
				_details.AtBottomOf(summaryView, 16F));

			// The overlay is added last so it draws above the plot and summary it covers.
			AddSubview(_plotView);
			AddSubview(summaryView);
			AddSubview(_overlay);

			this.AddConstraints(
				_plotView.WithSameLeft(this),
				_plotView.WithSameTop(this),
				_plotView.WithSameRight(this),
				_plotView.Height().EqualTo(80F));

			this.AddConstraints(
				summaryView.WithSameLeft(this),
				summaryView.Below(_plotView),
				summaryView.WithSameRight(this),
				summaryView.WithSameBottom(this));

			this.AddConstraints(_overlay.SameAs(this));
		}

		/// <summary>
		/// The overlay is shown before the event is passed to the base Button, so the base class
		/// still handles its own hover behaviour.
		/// </summary>
		public override void MouseEntered(NSEvent theEvent)
		{
			_overlay.Hidden = false;
			base.MouseEntered(theEvent);
		}

		/// <summary>
		/// This mirrors MouseEntered: the overlay is hidden, then the base class handles the exit.
		/// </summary>
		public override void MouseExited(NSEvent theEvent)
		{
			_overlay.Hidden = true;
			base.MouseExited(theEvent);
		}
	}

	/// <summary>
	/// Shows the name with an in-progress label above it, and underneath a row where total time is
	/// on the left and interval time starts at the horizontal center, each with a caption below.
	/// </summary>
	internal class DetailsContentView : View
	{
		#region Properties

		public TextBlock Name { get; } = new TextBlock
		{
			FontFamily = "SFUIDisplay-Bold",
			StringValue = "Workout Title",
			TextColor = Colors.White,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public TextBlock Time { get; } = new TextBlock
		{
			FontSize = (float)19.0,
			StringValue = "0:00:00",
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public TextBlock Interval { get; } = new TextBlock
		{
			FontSize = (float)19.0,
			StringValue = "00:00",
			TextColor = Colors.GreyLight,
			TranslatesAutoresizingMaskIntoConstraints = false
		};
		#endregion //Properties

		public DetailsContentView()
		{
			var inProgressLabel = new TextBlock
			{
				FontSize = (float)11.0,
				StringValue = "Workout in Progress",
				TextColor = Colors.GreyLight,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			var totalLabel = new TextBlock
			{
				FontSize = (float)12.0,
				StringValue = "TOTAL",
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			var intervalLabel = new TextBlock
			{
				FontSize = (float)12.0,
				StringValue = "INTERVAL",
				TextColor = Colors.Grey,
				TranslatesAutoresizingMaskIntoConstraints = false
			};

			AddSubview(inProgressLabel);
			AddSubview(Name);
			AddSubview(Time);
			AddSubview(totalLabel);
			AddSubview(Interval);
			AddSubview(intervalLabel);

			// "Less than or equal" right edges let each label be narrower than the view but never
			// wider.
			this.AddConstraints(
				inProgressLabel.WithSameLeft(this),
				inProgressLabel.WithSameTop(this),
				inProgressLabel.Right().LessThanOrEqualTo().RightOf(this));

			this.AddConstraints(
				Name.WithSameLeft(this),
				Name.Below(inProgressLabel),
				Name.Right().LessThanOrEqualTo().RightOf(this));

			// The "greater than or equal" gap lets extra height open between the name and the time
			// row. The height comes from totalLabel, which is pinned to the bottom.
			this.AddConstraints(
				Time.WithSameLeft(this),
				Time.Top().GreaterThanOrEqualTo().BottomOf(Name));

			// Pinning totalLabel to the bottom ends the vertical chain, which gives the view its
			// height.
			this.AddConstraints(
				totalLabel.WithSameLeft(Time),
				totalLabel.Below(Time),
				totalLabel.WithSameBottom(this));

			// Interval's left edge is placed exactly at the center X, and its bottom is aligned
			// with Time so both values sit on one row. For a 200-point-wide view, Interval starts
			// at x = 100.
			this.AddConstraints(
				Interval.Left().EqualTo(0F).CenterXOf(this),
				Interval.WithSameBottom(Time),
				Time.Right().LessThanOrEqualTo().RightOf(this));

			// The interval caption lines up under Interval and shares its bottom with the TOTAL
			// caption.
			this.AddConstraints(
				intervalLabel.WithSameLeft(Interval),
				intervalLabel.WithSameBottom(totalLabel),
				totalLabel.Right().LessThanOrEqualTo().RightOf(this));
		}
	}

	internal class ReturnToWorkoutView : Button
	{
		public NSButton CloseButton { get; } = new CloseMinizedViewButton { TranslatesAutoresizingMaskIntoConstraints = false };

		public ReturnToWorkoutView() : base(false)
		{
			var textLayout = new TextBlock
			{
				Alignment = NSTextAlignment.Center,
				FontFamily = "SFUIDisplay-Bold",
				FontSize = 19F,
				StringValue = "Return to Workout",
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			// The title wraps within 45% of the overlay's width. On Yosemite an explicit wrap
			// width of 94.5 points is also set.
			textLayout.SetContentCompressionResistancePriority(50F, NSLayoutConstraintOrientation.Horizontal);
			if (AppDelegate.IsYosemite)
			{
				textLayout.PreferredMaxLayoutWidth = 94.5F;
			}

			AddSubview(textLayout);
			AddSubview(CloseButton);

			this.AddConstraints(
				textLayout.WithSameCenterY(this),
				textLayout.WithSameCenterX(this),
				textLayout.WithRelativeWidth(this, .45F));

			// The close button sits in the top-right corner, 10 points down, and takes its size
			// from its intrinsic 20×20.
			this.AddConstraints(
				CloseButton.WithSameRight(this),
				CloseButton.AtTopOf(this, 10F));
		}
	}

	internal class CloseMinizedViewButton : Button
	{
		public CloseMinizedViewButton() : base(false)
		{
			// The close icon is drawn at the rect's origin at 0.25 scale, light grey in the normal
			// state and white while hovered or pressed.
			SetPainter(r => DrawIconClose(Colors.GreyLight, r.Location, .25F), ControlState.Normal);
			SetPainter(r => DrawIconClose(Colors.White, r.Location, .25F), ControlState.MouseOver);
			SetPainter(r => DrawIconClose(Colors.White, r.Location, .25F), ControlState.Pressed);
		}

		/// <summary>
		/// This fixed size is the only thing that gives the close button its dimensions, because
		/// its constraints set position only.
		/// </summary>
		public override CGSize IntrinsicContentSize
		{
			get { return new CGSize(20F, 20F); }
		}
	}
}
