/*
 * Shows video workouts on two levels: a collection of groups, and after a group is picked, a list
 * of that group's workouts with a back button bound to DeselectGroup. The view model's State
 * decides which of the back button, workout list, group collection and no-workouts view are
 * visible. The group collection is rebuilt from GroupModels when their count changes and when the
 * view model is replaced. Picking a group scrolls the list to the top, hides the groups and runs
 * SelectGroup. Picking a workout runs Select and then clears the list selection.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class VideoWorkoutsViewController : ViewController<VideoWorkoutsView, VideoWorkoutsViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Rebuilding on CountChanged makes the collection follow additions and removals of
			// groups.
			this.WhenAnyObservable(vc => vc.ViewModel.GroupModels.CountChanged).Subscribe(_ => SetCollectionViewContent())
				.RegisterWith(this);

			this.WhenAnyValue(vc => vc.ViewModel.State).Subscribe(ViewModelStateChanged).RegisterWith(this);

			//ReactiveUI
			this.OneWayBind(ViewModel, vm => vm.GroupName, vc => vc.View.BackButton.Title).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.WorkoutModels, vc => vc.View.WorkoutsListView.List.Items).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.DeselectGroup, vc => vc.View.BackButton).RegisterWith(this);

			Observable
				.FromEventPattern<ListEventArgs>(h => View.WorkoutsListView.List.ItemSelected += h, h => View.WorkoutsListView.List.ItemSelected -= h)
				.Subscribe(args =>
				{
					ViewModel.Select.ExecuteCommand(args.EventArgs.Item);

					View.WorkoutsListView.List.DeselectAll(View);

				}).RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.EmptyWorkoutsViewModel.ClearFiltersAndSearch, vc => vc.View.NoWorkoutsListView.ClearFiltersButton).RegisterWith(this);

			// The groups are hidden here at once, before SelectGroup runs and before any State
			// change arrives.
			View.GroupsCollectionView.ItemSelected.Subscribe(x =>
			{
				View.WorkoutsListView.ScrollToTop();
				View.IsGroupsHidden = true;
				// The item is cast with as, so a selection that is not a VideoCollectionViewItem
				// reaches GroupSelected as null and is ignored.
				GroupSelected(x as VideoCollectionViewItem);

			}).RegisterWith(this);
		}

		/// <summary>
		/// Rebuilds the groups for the new view model, so its current groups appear without waiting
		/// for a count change.
		/// </summary>
		protected override void OnViewModelChanged()
		{
			SetCollectionViewContent();
		}

		private void SetCollectionViewContent()
		{
			// Each group model is wrapped in a VideoGroupItemViewModel inside a ValueHolder, and
			// the array replaces the whole content. For example, three models give three items.
			View.GroupsCollectionView.Content = ViewModel.GroupModels.Select(m => new ValueHolder
			{
				Value = new VideoGroupItemViewModel
				{
					Model = m,
				}
			}).ToArray();

			View.GroupsScrollView.ScrollToTop();
		}

		private void GroupSelected(VideoCollectionViewItem item)
		{
			if (item == null)
			{
				return;
			}

			ViewModel.SelectGroup.ExecuteCommand(item.ViewModel.Model);

			// Setting an empty index set clears the highlighted group in the collection.
			View.GroupsCollectionView.SelectionIndexes = new Foundation.NSIndexSet();
		}

		private void ViewModelStateChanged(VideoWorkoutsState state)
		{
			// The three empty states give the same result, with only the no-workouts view shown.
			// GroupListAvailable shows only the groups, and WorkoutListAvailable shows the list
			// and the back button. A state not listed here leaves visibility unchanged but still
			// marks the view for redraw.
			switch (state)
			{
				case VideoWorkoutsState.NoWorkoutAvailable:
					View.BackButton.Hidden = true;
					View.IsListHidden = true;
					View.IsGroupsHidden = true;
					View.NoWorkoutsListView.Hidden = false;
					break;
				case VideoWorkoutsState.NoFavoriteWorkoutAvailable:
					View.BackButton.Hidden = true;
					View.IsListHidden = true;
					View.IsGroupsHidden = true;
					View.NoWorkoutsListView.Hidden = false;
					break;
				case VideoWorkoutsState.GroupListAvailable:
					View.BackButton.Hidden = true;
					View.IsListHidden = true;
					View.IsGroupsHidden = false;
					View.NoWorkoutsListView.Hidden = true;
					break;
				case VideoWorkoutsState.WorkoutListAvailable:
					View.BackButton.Hidden = false;
					View.IsListHidden = false;
					View.IsGroupsHidden = true;
					View.NoWorkoutsListView.Hidden = true;
					break;
				case VideoWorkoutsState.NoWorkoutFound:
					View.BackButton.Hidden = true;
					View.IsListHidden = true;
					View.IsGroupsHidden = true;
					View.NoWorkoutsListView.Hidden = false;
					break;
			}

			View.NeedsDisplay = true;
		}
	}
}
