/*
 * Lays out the custom-workouts tab. A workout list is inset from the sides under the top padding.
 * A 100-point footer sits directly below the list and reaches the bottom, and an empty-state view
 * covers the same rectangle as the list. A loading indicator is centered on the list, and a
 * 10-point gradient shadow lies across the list's top. The list and empty view start hidden, and
 * callers switch them through the public properties; the shadow follows the list's scroll state
 * through a reactive subscription registered with this view.
 */
using System;
using System.Reactive.Linq;
using Foundation;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
	public sealed class CustomWorkoutsView : WorkoutsContentView
	{
		public CustomWorkoutsView()
		{
			var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black, null)) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
			// DistinctUntilChanged passes on only the changes in the scroll flag, so the shadow's
			// Hidden is set only when the scrolled state flips.
			ListView.Scrolled.DistinctUntilChanged().Subscribe(isScrolled => dropShadow.Hidden = !isScrolled).RegisterWith(this);

			AddSubview(ListView);
			AddSubview(LoadingView);
			AddSubview(EmptyView);
			AddSubview(Footer);
			// The shadow is added last so it draws over the top of the list it overlaps.
			AddSubview(dropShadow);

			// Setup layout constraints.
			this.AddConstraints(
				ListView.AtLeftOf(this, (float) WorkoutsView.ContentInsets.Left),
				ListView.AtTopOf(this, ContentTopPadding),
				ListView.AtRightOf(this, (float) WorkoutsView.ContentInsets.Right));

			this.AddConstraints(
				LoadingView.WithSameCenterX(ListView),
				LoadingView.WithSameCenterY(ListView));

			// The empty view takes exactly the list's frame, so the two swap in place when their
			// visibility is toggled.
			this.AddConstraints(EmptyView.SameAs(ListView, 0));

			// The list has no bottom constraint of its own; its bottom edge is where the footer
			// starts. For example, in a 600-point-tall view the footer covers the bottom 100
			// points.
			this.AddConstraints(
				Footer.WithSameLeft(ListView),
				Footer.Below(ListView, 0), 
				Footer.WithSameRight(ListView), 
				Footer.WithSameBottom(this),
				Footer.Height().EqualTo(100));

			this.AddConstraints(
				dropShadow.WithSameLeft(this), 
				dropShadow.AtTopOf(ListView, 0),
				dropShadow.WithSameRight(this),
				dropShadow.Height().EqualTo(10));
		}

		public WorkoutListView ListView { get; } = new WorkoutListView {
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public CustomWorkoutsEmptyView EmptyView { get; } = new CustomWorkoutsEmptyView {
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public CustomWorkoutsFooterView Footer { get; } = new CustomWorkoutsFooterView {
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public LoadingView LoadingView { get; } = new LoadingView {
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		public override void Layout()
		{
			// This runs on every layout pass, so each resize or relayout reloads the whole list.
			base.Layout();

			// Fixes the white space seen when collapsing a group.
			ListView.List.ReloadData();
		}
	}
}
