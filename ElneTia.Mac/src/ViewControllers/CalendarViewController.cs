/*
 * Drives the macOS calendar screen. Button and list events become observables that run view-model
 * commands or scroll the list, and view-model state is bound one way into the view. Each new item
 * list replaces the table contents and, after a short delay on the main thread, scrolls to the
 * first item dated today or later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class CalendarViewController : ViewController<CalendarView, MacOsCalendarViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            Observable.FromEventPattern(ev => View.TodayButton.Activated += ev,
                                        ev => View.TodayButton.Activated -= ev)
                      .Subscribe(_ => ScrollToToday())
                      .RegisterWith(this);

            Observable.FromEventPattern(ev => View.RefreshControl.RefreshButton.Activated += ev,
                                        ev => View.RefreshControl.RefreshButton.Activated -= ev)
                      .Subscribe(_ => ViewModel.RefreshCommand.Execute(null))
                      .RegisterWith(this);

            Observable.FromEventPattern<ListEventArgs>(h => View.ListView.List.ItemSelected += h,
                                                       h => View.ListView.List.ItemSelected -= h)
                      .Subscribe(args =>
                      {
                          // The selected item is cast to the calendar item model before it reaches
                          // the select command, so the list must hold only that type. Deselecting
                          // straight afterwards leaves no row highlighted.
                          ViewModel.SelectCommand.ExecuteCommand((MacOsCalendarItemModel) args.EventArgs.Item);
                          View.ListView.List.DeselectAll(View);
                      })
                      .RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.IsSynchronizing, vc => vc.View.RefreshControl.IsSyncing).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.SyncStatus, vc => vc.View.RefreshControl.SyncStatus.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsLoading, vc => vc.View.IsLoading).RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.AddEventCommand, vc => vc.View.AddButton);
            this.BindCommand(ViewModel, vm => vm.ViewOnlineCommand, vc => vc.View.ViewOnlineButton);
            this.OneWayBind(ViewModel, vm => vm.Items, vc => vc.Items).RegisterWith(this);
        }

        public IReadOnlyReactiveList<object> Items
        {
            get { return View.ListView.List.Items; }
            set
            {
                View.ListView.List.Items = value;
                // The scroll waits 0.2 s and then runs on the main thread, where AppKit views must
                // be touched. The delay gives the table time to show the new rows before their
                // rectangles are read.
                Observable.Timer(TimeSpan.FromSeconds(0.2))
                          .ObserveOn(RxApp.MainThreadScheduler)
                          .Subscribe(_ => ScrollToToday());
            }
        }

        private void ScrollToToday()
        {
            var itemList = ViewModel.Items.ToList();
            // Today's row is the first item dated on or after ViewModel.Today, so past events stay
            // above it.
            var todayItem = itemList.FirstOrDefault(x => x.Item.Date >= ViewModel.Today);
            var todayIndex = itemList.IndexOf(todayItem);
            var location = View.ListView.List.RectForRow(todayIndex);
            // Places the bottom of that row at the vertical middle of the list. For example, a row
            // at Y 400 with height 40 in a list 300 high gives 440 − 150 = 290.
            var point = location.Location.Y + location.Size.Height - View.ListView.Frame.Size.Height / 2;

            // An offset of zero or less means the row already sits in the upper half of the first
            // screen, so no scroll is made.
            if (point > 0)
                View.ListView.List.ScrollPoint(new CoreGraphics.CGPoint(location.Location.X, point));
        }
    }
}
