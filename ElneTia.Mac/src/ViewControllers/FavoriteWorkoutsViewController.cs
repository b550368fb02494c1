/*
 * Connects a macOS favorite-workouts screen to its view model once the view loads. List selections
 * run the view model's Select command, item changes scroll the list to the top, and loading state
 * plus workout count decide which of the loading, empty or list views shows. Items are bound one
 * way into the list.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class FavoriteWorkoutsViewController: ViewController<FavoriteWorkoutsView, FavoriteWorkoutsViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            Observable.FromEventPattern<ListEventArgs>(
                h => View.ListView.List.ItemSelected += h, 
                h => View.ListView.List.ItemSelected -= h)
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

            // Fires again whenever either IsLoading or WorkoutCount changes.
            this.WhenAnyValue(vc => vc.ViewModel.IsLoading, vc => vc.ViewModel.WorkoutCount,
                    (isLoading, count) => new { IsLoading = isLoading, HasItems = count > 0 })
                .Subscribe(a =>
                {
                    if (a.IsLoading)
                    {
                        // The inner assignment shows the loading view and yields false, so its
                        // negation hides both other views.
                        View.EmptyView.Hidden = View.ListView.Hidden = !(View.LoadingView.Hidden = false);
                    }
                    else
                    {
                        View.LoadingView.Hidden = true;
                        // With count 0 the empty view shows and the list hides; with count 3 the
                        // reverse.
                        View.EmptyView.Hidden = a.HasItems;
                        View.ListView.Hidden = !a.HasItems;
                    }
                    View.NeedsDisplay = true;
                })
                .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Items, vc => vc.View.ListView.List.Items)
                .RegisterWith(this);
        }
    }
}
