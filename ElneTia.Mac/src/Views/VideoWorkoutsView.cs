/*
 * Shows video workouts on two levels. A scrolling collection of groups fills the area below the
 * top padding, and a workout list appears below a back button in the same area. An empty-state
 * view is laid over the whole view. IsGroupsHidden and IsListHidden switch which level is visible,
 * and the back button starts hidden. Each scrolling area has a 10-point gradient shadow along its
 * top, shown only while that area is both scrolled and visible. The shadows are updated by scroll
 * subscriptions and by the two hide setters.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
	public class VideoWorkoutsView : WorkoutsContentView
	{
		readonly View _groupsDropShadow;
		readonly View _listDropShadow;

		public VideoWorkoutsView()
		{
			_groupsDropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black, null)) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
			_listDropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black, null)) { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
			BackButton = new NavigateBackButton { Hidden = true, TranslatesAutoresizingMaskIntoConstraints = false };
			GroupsCollectionView = new CollectionView { ItemPrototype = new VideoCollectionViewItem(), TranslatesAutoresizingMaskIntoConstraints = false };
			GroupsScrollView = new ScrollView(false) {
				BackgroundColor = Colors.Charcoal,
				HasHorizontalScroller = false,
				VerticalScroller = new ScrollBarDark
				{
					SlotInsets = new NSEdgeInsets(1, 3, 20, 3)
				},
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			WorkoutsListView = new WorkoutListView { TranslatesAutoresizingMaskIntoConstraints = false };
			NoWorkoutsListView = new WorkoutsEmptyView { TranslatesAutoresizingMaskIntoConstraints = false };

			// The collection is pinned to the clip view's left, top and right but not its bottom.
			// Its height therefore comes from its content rather than the visible area, which lets
			// it scroll vertically.
			GroupsScrollView.DocumentView = GroupsCollectionView;
			GroupsScrollView.AddConstraints(
				GroupsCollectionView.WithSameLeft(GroupsScrollView.ContentView),
				GroupsCollectionView.WithSameTop(GroupsScrollView.ContentView),
				GroupsCollectionView.WithSameRight(GroupsScrollView.ContentView));

			// Later subviews draw above earlier ones, so each shadow lies over its scroll area and
			// the empty view covers everything.
			AddSubview(BackButton);
			AddSubview(GroupsScrollView);
			AddSubview(_groupsDropShadow);
			AddSubview(WorkoutsListView);
			AddSubview(_listDropShadow);
			AddSubview(NoWorkoutsListView);

			// The groups view and the back button both start at the top padding, so they overlap;
			// the hide flags decide which level is visible.
			this.AddConstraints(
				GroupsScrollView.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
				GroupsScrollView.AtTopOf(this, ContentTopPadding),
				GroupsScrollView.AtRightOf(this, (float)WorkoutsView.ContentInsets.Right),
				GroupsScrollView.WithSameBottom(this));

			this.AddConstraints(
				BackButton.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
				BackButton.AtTopOf(this, ContentTopPadding));

			// The list starts 10 points below the back button and shares the groups view's side
			// insets and bottom.
			this.AddConstraints(
				WorkoutsListView.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
				WorkoutsListView.Below(BackButton, 10),
				WorkoutsListView.AtRightOf(this, (float)WorkoutsView.ContentInsets.Right),
				WorkoutsListView.WithSameBottom(this));

			// The empty view fills this entire view, including the back-button row.
			this.AddConstraints(NoWorkoutsListView.SameAs(this, 0));

			this.AddConstraints(
				_groupsDropShadow.WithSameLeft(this),
				_groupsDropShadow.AtTopOf(GroupsScrollView, 0),
				_groupsDropShadow.WithSameRight(this),
				_groupsDropShadow.Height().EqualTo(10));

			this.AddConstraints(
				_listDropShadow.WithSameLeft(this),
				_listDropShadow.AtTopOf(WorkoutsListView, 0),
				_listDropShadow.WithSameRight(this),
				_listDropShadow.Height().EqualTo(10));

			// These subscriptions fire only when the scroll flag changes, so they alone cannot
			// hide a shadow when its area is hidden.
			GroupsScrollView.Scrolled.DistinctUntilChanged().Subscribe(
				isScrolled => _groupsDropShadow.Hidden = !isScrolled).RegisterWith(this);
			WorkoutsListView.Scrolled.DistinctUntilChanged().Subscribe(
				isScrolled => _listDropShadow.Hidden = !isScrolled).RegisterWith(this);
		}

		public bool IsGroupsHidden {
			get { return GroupsScrollView.Hidden; }
			set {
				if (GroupsScrollView.Hidden != value) {
					GroupsScrollView.Hidden = value;
					// Hiding always hides the shadow. Showing the area again restores the shadow
					// only if that area is already scrolled; if IsScrolled is false, it stays
					// hidden.
					_groupsDropShadow.Hidden = value || !GroupsScrollView.IsScrolled;
				}
			}
		}

		public bool IsListHidden {
			get { return WorkoutsListView.Hidden; }
			set {
				if (WorkoutsListView.Hidden != value) {
					WorkoutsListView.Hidden = value;
					// This applies the same rule to the list shadow, using the list's own
					// IsScrolled.
					_listDropShadow.Hidden = value || !WorkoutsListView.IsScrolled;
				}
			}
		}

		public NSButton BackButton { get; }

		public CollectionView GroupsCollectionView { get; }

		public ScrollView GroupsScrollView { get; }

		public WorkoutListView WorkoutsListView { get; }

		public WorkoutsEmptyView NoWorkoutsListView { get; }

		public override void Layout()
		{
			// This runs on every layout pass, so each relayout reloads the whole workout list.
			base.Layout();

			// Fixes the white space seen when collapsing a group.
			WorkoutsListView.List.ReloadData();
		}
	}
}
