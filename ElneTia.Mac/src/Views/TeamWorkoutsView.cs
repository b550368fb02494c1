/*
 * Builds the team workouts screen, where a scrollable team grid, a workouts list with a back
 * button, a no-teams panel and an empty-list panel all share one view. The owner switches between
 * them with the Hidden flags and the IsGroupsHidden and IsListHidden properties. Those properties
 * keep each list's top drop shadow in step with visibility and scroll state. Each shadow also
 * follows its list's Scrolled stream, and the workouts list reloads its data on every layout pass.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.Views
{
    public class TeamWorkoutsView : WorkoutsContentView
    {
        /// <summary>
        /// These are ten-point black gradients across the top of the team grid and the workouts
        /// list. Each is shown only while the list beneath it is visible and scrolled.
        /// </summary>
        private readonly View _groupsDropShadow;
        private readonly View _listDropShadow;

        public TeamWorkoutsView()
        {
            _groupsDropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black)) {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            _listDropShadow = new PaintedView(r => Shapes.DrawVerticalGradient(r, Colors.Black)) {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            BackButton = new NavigateBackButton {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            NoTeams = new NoTeamsView {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // Unlike the other panels this one starts visible. It is added last and sized to the
            // whole view, so it covers everything until the owner hides it.
            EmptyWorkoutsListView = new WorkoutsEmptyView {
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            GroupsCollectionView = new CollectionView {
                ItemPrototype = new TeamCollectionViewItem(),
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            GroupsScrollView = new ScrollView(false) {
                BackgroundColor = Colors.Charcoal,
                VerticalScroller = new ScrollBarDark {
                    SlotInsets = new NSEdgeInsets(1, 3, 20, 3)
                },
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            WorkoutsListView = new WorkoutListView {
                Hidden = true,
                TranslatesAutoresizingMaskIntoConstraints = false
            };

            // The grid is pinned to the scroll view's left, top and right only, leaving its height
            // to the grid itself rather than to the clip view.
            GroupsScrollView.DocumentView = GroupsCollectionView;
            GroupsScrollView.AddConstraints(
                GroupsCollectionView.WithSameLeft(GroupsScrollView.ContentView),
                GroupsCollectionView.WithSameTop(GroupsScrollView.ContentView),
                GroupsCollectionView.WithSameRight(GroupsScrollView.ContentView)
            );
            
            // Later subviews draw above earlier ones, so the shadows sit over their lists and the
            // two full-size panels sit over everything.
            AddSubview(BackButton);
            AddSubview(GroupsScrollView);
            AddSubview(_groupsDropShadow);
            AddSubview(WorkoutsListView);
            AddSubview(_listDropShadow);
            AddSubview(NoTeams);
            AddSubview(EmptyWorkoutsListView);

            // The grid and the back button share the same top offset, so the grid covers the area
            // where the back button and list appear.
            AddConstraints(
                GroupsScrollView.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
                GroupsScrollView.AtTopOf(this, ContentTopPadding),
                GroupsScrollView.AtRightOf(this, (float)WorkoutsView.ContentInsets.Right),
                GroupsScrollView.WithSameBottom(this)
            );

            AddConstraints(
                BackButton.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
                BackButton.AtTopOf(this, ContentTopPadding)
            );

            AddConstraints(
                WorkoutsListView.AtLeftOf(this, (float)WorkoutsView.ContentInsets.Left),
                WorkoutsListView.Below(BackButton, 10),
                WorkoutsListView.AtRightOf(this, (float)WorkoutsView.ContentInsets.Right),
                WorkoutsListView.WithSameBottom(this)
            );

            AddConstraints(NoTeams.SameAs(this));
            AddConstraints(EmptyWorkoutsListView.SameAs(this));

            AddConstraints(
                _groupsDropShadow.WithSameLeft(this),
                _groupsDropShadow.AtTopOf(GroupsScrollView),
                _groupsDropShadow.WithSameRight(this),
                _groupsDropShadow.Height().EqualTo(10)
            );

            AddConstraints(
                _listDropShadow.WithSameLeft(this),
                _listDropShadow.AtTopOf(WorkoutsListView),
                _listDropShadow.WithSameRight(this),
                _listDropShadow.Height().EqualTo(10)
            );

            // DistinctUntilChanged passes on only changes of the scrolled flag, so the shadow is
            // set once per transition rather than on every emission.
            GroupsScrollView.Scrolled
                .DistinctUntilChanged()
                .Subscribe(isScrolled => _groupsDropShadow.Hidden = !isScrolled)
                .RegisterWith(this);

            WorkoutsListView.Scrolled
                .DistinctUntilChanged()
                .Subscribe(isScrolled => _listDropShadow.Hidden = !isScrolled)
                .RegisterWith(this);
        }

        /// <summary>
        /// Acts only when the value changes. On showing the grid the shadow returns only if the
        /// grid is already scrolled. For example, value false with IsScrolled true gives Hidden =
        /// false || false = false, so the shadow shows.
        /// </summary>
        public bool IsGroupsHidden {
            get => GroupsScrollView.Hidden;
            set {
                if (GroupsScrollView.Hidden != value) {
                    GroupsScrollView.Hidden = value;
                    _groupsDropShadow.Hidden = value || !GroupsScrollView.IsScrolled;
                }
            }
        }

        /// <summary>
        /// Same rule for the workouts list and its shadow.
        /// </summary>
        public bool IsListHidden {
            get => WorkoutsListView.Hidden;
            set {
                if (WorkoutsListView.Hidden != value) {
                    WorkoutsListView.Hidden = value;
                    _listDropShadow.Hidden = value || !WorkoutsListView.IsScrolled;
                }
            }
        }

        public NSButton BackButton { get; }
        public NoTeamsView NoTeams { get; }
        public WorkoutsEmptyView EmptyWorkoutsListView { get; }
        public CollectionView GroupsCollectionView { get; }
        public ScrollView GroupsScrollView { get; }
        public WorkoutListView WorkoutsListView { get; }

        /// <summary>
        /// Reloads the list after base.Layout has set the new frames, so the reload runs on each
        /// layout pass.
        /// </summary>
        public override void Layout()
        {
            base.Layout();
            WorkoutsListView.List.ReloadData();
        }
    }
}
