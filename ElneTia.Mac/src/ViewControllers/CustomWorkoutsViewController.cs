/*
 * Connects a workouts list view to its view model. Choosing a row runs the view model's Select
 * command with that item and then clears the selection. Any change to the item collection scrolls
 * the list back to the top. The loading flag and the workout count together decide whether the
 * loading, empty or list panel is shown. The footer button runs CreateWorkout, and its title
 * depends on whether the creator is installed.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class CustomWorkoutsViewController : ViewController<CustomWorkoutsView, CustomWorkoutsViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			Observable
				.FromEventPattern<ListEventArgs>(h => View.ListView.List.ItemSelected += h, h => View.ListView.List.ItemSelected -= h)
				.Subscribe(args =>
				{
					ViewModel.Select.ExecuteCommand(args.EventArgs.Item);

					// Clearing the selection right after the command leaves no row highlighted in
					// the list.
					View.ListView.List.DeselectAll(View);

				}).RegisterWith(this);

			this.WhenAnyObservable(vc => vc.ViewModel.Items.Changed).Subscribe(_ => View.ListView.ScrollToTop()).RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.CreateWorkout, vc => vc.View.Footer.WorkoutCreatorButton).RegisterWith(this);

			// The latest values of both streams are combined, so the panels update when either one
			// changes. For example, IsLoading false with a count of 0 shows only the empty view.
			Observable.CombineLatest(
				this.WhenAnyValue(vc => vc.ViewModel.IsLoading),
				this.WhenAnyValue(vc => vc.ViewModel.WorkoutCount),
				(isLoading, count) => new
				{
					IsLoading = isLoading,
					HasItems = count > 0
				}).Subscribe(a =>
				{
					if (a.IsLoading)
					{
						View.LoadingView.Hidden = false;
						// While loading, both the empty view and the list stay hidden whatever the
						// count is.
						View.EmptyView.Hidden = View.ListView.Hidden = true;
					}
					else
					{
						View.LoadingView.Hidden = true;
						View.EmptyView.Hidden = a.HasItems;
						View.ListView.Hidden = !a.HasItems;
					}

					View.NeedsDisplay = true;
				}).RegisterWith(this);

			// The converter picks the title from the flag: true gives LaunchWorkoutCreatorText and
			// false gives DownloadWorkoutCreatorText.
			this.OneWayBind(ViewModel, vm => vm.IsWorkoutCreatorInstalled, vc => vc.View.Footer.WorkoutCreatorButton.Title, x => x ? ViewModel.LaunchWorkoutCreatorText : ViewModel.DownloadWorkoutCreatorText).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.Items, vc => vc.View.ListView.List.Items).RegisterWith(this);
		}
	}
}
