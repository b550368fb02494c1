/*
 * Shows the workout list with a loading indicator and an empty-state view stacked over the same
 * area, plus a thin shadow under the list's top edge. The list and empty view start hidden and the
 * loading view starts visible, so the view opens in its loading state. The shadow appears only
 * while the list reports that it is scrolled, and every layout pass reloads the list's rows.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public sealed class AllWorkoutsView : WorkoutsContentView {
        public WorkoutListView ListView { get; } = new WorkoutListView { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
        public WorkoutsEmptyView EmptyView { get; } = new WorkoutsEmptyView { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
        public LoadingView LoadingView { get; } = new LoadingView { TranslatesAutoresizingMaskIntoConstraints = false };

        public AllWorkoutsView() {
            // A 10-point-high strip painted as a vertical gradient from black to nothing. It is
            // pinned to the list's top so scrolled content seems to pass under an edge.
            var dropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black, null)) {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // Subviews added later draw on top, so the shadow, added last, covers the list, and
            // the empty view covers the loading view.
            AddSubview(ListView);
            AddSubview(LoadingView);
            AddSubview(EmptyView);
            AddSubview(dropShadow);

            this.AddConstraints(
                ListView.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
                ListView.AtTopOf(this, ContentTopPadding),
                ListView.AtRightOf(this, (float)WorkoutsView.ContentInsets.Right),
                ListView.WithSameBottom(this));

            this.AddConstraints(
                LoadingView.WithSameCenterX(ListView),
                LoadingView.WithSameCenterY(ListView));

            // The empty view fills the whole view, not just the list's inset area.
            this.AddConstraints(EmptyView.SameAs(this));

            this.AddConstraints(
                dropShadow.WithSameLeft(this),
                dropShadow.AtTopOf(ListView),
                dropShadow.WithSameRight(this),
                dropShadow.Height().EqualTo(10));

            // DistinctUntilChanged lets only real changes in the scrolled state reach the shadow,
            // so repeated identical values do not reset Hidden.
            ListView.Scrolled.DistinctUntilChanged().Subscribe(
                isScrolled => {
                    dropShadow.Hidden = !isScrolled;
                }).RegisterWith(this);
        }

        /// <summary>
        /// Reloading after the base layout lets the list's rows be rebuilt against the size just
        /// computed.
        /// </summary>
        public override void Layout() {
            base.Layout();
            ListView.List.ReloadData();
        }
    }
}
