/*
 * Runs the team workouts screen, which switches between a grid of team groups and a list of
 * workouts. Group models are wrapped as item view models and pushed into the collection view
 * whenever their count changes or the view model is replaced. Picking a group hides the grid,
 * scrolls the list to the top, runs SelectGroup and clears the grid selection. The view model's
 * State is throttled on the main thread and decides which panels are visible.
 */
using System;
using System.Linq;
using System.Reactive.Linq;

using AppKit;

using Foundation;

using ReactiveUI;

using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.ViewControllers
{
	public class TeamWorkoutsViewController : ViewController<Views.TeamWorkoutsView, TeamWorkoutsViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Each count change rebuilds the whole grid content from GroupModels rather than
			// patching only the changed items.
			this.WhenAnyObservable(vc => vc.ViewModel.GroupModels.CountChanged)
				.Subscribe(_ =>
				{
					SetCollectionViewContent();
				})
				.RegisterWith(this);

			// Throttle forwards a State only after it has stayed unchanged for 100 ms, and only
			// the latest one. For example, GroupsSelection followed by WorkoutsList 50 ms later
			// applies only WorkoutsList.
			this.WhenAnyValue(vc => vc.ViewModel.State)
				.Throttle(TimeSpan.FromMilliseconds(100), RxApp.MainThreadScheduler)
				.Subscribe(ViewModelStateChanged)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.GroupName, vc => vc.View.BackButton.Title)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.WorkoutModels, vc => vc.View.WorkoutsListView.List.Items)
				.RegisterWith(this);

			// Bind events
			this.BindCommand(ViewModel, vm => vm.DeselectGroup, vc => vc.View.BackButton).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.Join, vc => vc.View.NoTeams.JoinTeamButton).RegisterWith(this);
			Observable
				.FromEventPattern<ListEventArgs>(
					h =>  View.WorkoutsListView.List.ItemSelected += h,
					h =>  View.WorkoutsListView.List.ItemSelected -= h)
				.Subscribe(args =>
				{
					// Clearing the list selection after Select lets a later click on the same row
					// raise ItemSelected again.
					ViewModel.Select.ExecuteCommand(args.EventArgs.Item);
					View.WorkoutsListView.List.DeselectAll(View);
				})
				.RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.EmptyWorkoutsViewModel.ClearFiltersAndSearch, vc => vc.View.EmptyWorkoutsListView.ClearFiltersButton).RegisterWith(this);

			View.GroupsCollectionView
				.ItemSelected
				.Subscribe(x =>
				{
					View.WorkoutsListView.ScrollToTop();
					View.IsGroupsHidden = true;
					// The cast with as yields null for any other item type, and GroupSelected
					// returns early in that case.
					GroupSelected(x as TeamCollectionViewItem);
				})
				.RegisterWith(this);
		}

		/// <summary>
		/// Replacing the view model refills the grid at once, because the new list's CountChanged
		/// does not fire until its count changes.
		/// </summary>
		protected override void OnViewModelChanged()
		{
			SetCollectionViewContent();
		}

		void SetCollectionViewContent()
		{
			// Each group model gets a fresh TeamGroupItemViewModel inside a ValueHolder. The array
			// is typed as NSObject to match the collection view's Content.
			View.GroupsCollectionView.Content = ViewModel.GroupModels.Select(m => new ValueHolder
			{
				Value = new TeamGroupItemViewModel
				{
					Model = m
				}
			}).ToArray<NSObject>();

			View.GroupsScrollView.ScrollToTop();
		}

		void GroupSelected(TeamCollectionViewItem item)
		{
			if (item == null)
			{
				return;
			}

			ViewModel.SelectGroup.ExecuteCommand(item.ViewModel.Model);
			// An empty NSIndexSet clears the grid selection so the same group can be picked again
			// later.
			View.GroupsCollectionView.SelectionIndexes = new NSIndexSet();
		}

		private void ViewModelStateChanged(TeamWorkoutsState state)
		{
			// A state without a case leaves visibility unchanged. GroupSelectedEmpty and
			// GroupSelectedNoResults both show only the empty-workouts view, and only WorkoutsList
			// shows the back button.
			switch (state)
			{
				case TeamWorkoutsState.Empty:
					View.BackButton.Hidden = true;
					View.IsGroupsHidden = true;
					View.IsListHidden = true;
					View.NoTeams.Hidden = false;
					View.EmptyWorkoutsListView.Hidden = true;
					break;
				case TeamWorkoutsState.GroupSelectedEmpty:
					View.BackButton.Hidden = true;
					View.IsGroupsHidden = true;
					View.IsListHidden = true;
					View.NoTeams.Hidden = true;
					View.EmptyWorkoutsListView.Hidden = false;
					break;
				case TeamWorkoutsState.GroupsSelection:
					View.BackButton.Hidden = true;
					View.IsGroupsHidden = false;
					View.IsListHidden = true;
					View.NoTeams.Hidden = true;
					View.EmptyWorkoutsListView.Hidden = true;
					break;
				case TeamWorkoutsState.GroupSelectedNoResults:
					View.BackButton.Hidden = true;
					View.IsGroupsHidden = true;
					View.IsListHidden = true;
					View.NoTeams.Hidden = true;
					View.EmptyWorkoutsListView.Hidden = false;
					break;
				case TeamWorkoutsState.WorkoutsList:
					View.BackButton.Hidden = false;
					View.IsGroupsHidden = true;
					View.IsListHidden = false;
					View.NoTeams.Hidden = true;
					View.EmptyWorkoutsListView.Hidden = true;
					break;
			}

			View.NeedsDisplay = true;
		}
	}
}
