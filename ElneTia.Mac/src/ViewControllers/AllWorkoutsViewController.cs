/*
 * Connects a workout list view to its view model after the view loads. Row selection runs the
 * Select command, item changes scroll to the top, and loading state plus workout count pick which
 * of the loading, empty or list panels shows. Every subscription and binding is registered with
 * the controller.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;

namespace ElneTia.Mac.ViewControllers
{
	public class AllWorkoutsViewController : ViewController<Views.AllWorkoutsView, AllWorkoutsViewModel>
	{

		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();
			Observable.FromEventPattern<ListEventArgs>(h => View.ListView.List.ItemSelected += h, h => View.ListView.List.ItemSelected -= h)
				.Subscribe(args =>
					   {
						   ViewModel.Select.ExecuteCommand(args.EventArgs.Item);
						   // Clears the selection right after the command runs, so no row stays
						   // highlighted.
						   View.ListView.List.DeselectAll(View);
					   })
				.RegisterWith(this);

			this.WhenAnyObservable(vc => vc.ViewModel.Items.Changed)
				.Subscribe(_ => View.ListView.ScrollToTop())
				.RegisterWith(this);

			// CombineLatest emits only after both values have produced one, then again on each
			// change of either.
			Observable.CombineLatest(
				this.WhenAnyValue(vc => vc.ViewModel.IsLoading),
				this.WhenAnyValue(vc => vc.ViewModel.WorkoutCount),
				(isLoading, count) => new { IsLoading = isLoading, HasItems = count > 0 })
				.Subscribe(a =>
				{
					if (a.IsLoading)
					{
						View.LoadingView.Hidden = false;
						View.EmptyView.Hidden = View.ListView.Hidden = true;
					}
					else
					{
						View.LoadingView.Hidden = true;
						// When not loading, a count of 0 shows only EmptyView, and a count of 3
						// shows only ListView.
						View.EmptyView.Hidden = a.HasItems;
						View.ListView.Hidden = !a.HasItems;
					}
					View.NeedsDisplay = true;
				})
				.RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.EmptyViewModel.ClearFiltersAndSearch, vc => vc.View.EmptyView.ClearFiltersButton)
				.RegisterWith(this);

			this.OneWayBind(ViewModel, vm => vm.Items, vc => vc.View.ListView.List.Items)
				.RegisterWith(this);
		}
	}
}
