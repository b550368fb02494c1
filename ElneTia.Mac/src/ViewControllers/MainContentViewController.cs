/*
 * Builds the main window's content area. On load it creates a tab region over the view's content
 * and navigation areas, registers it under the main region name, and wires the navigation view
 * model's profile, settings and support commands to the menu buttons. The minimized ride panel
 * shows only while the navigation view model holds a ride view model. The shell's internet and
 * update flags toggle warning views on the main thread. A tab name passed to Select before loading
 * is kept and applied at the end of ViewDidLoad, and appearance calls are passed on to the region.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Events;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Core.Enums;
using ElneTia.Core.Services;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Services;
using ElneTia.Mac.Views;
using ElneTia.RestClient;
using ElneTia.SelfCheck;

namespace ElneTia.Mac.ViewControllers {
    public class MainContentViewController : ViewController<MainContentView, NavigationViewModel> {
        public MainNavigationTabRegion TabRegion { get; private set; }
        readonly RideMinimizedViewController _rideMinimizedViewController = new RideMinimizedViewController();
        ShellViewModel _shellViewModel;

        protected override void ViewDidLoad() {
            base.ViewDidLoad();

            // Get the region manager and register the tab region
            TabRegion = new MainNavigationTabRegion(View.ContentView, View.NavigationView);
            AppDelegate.Accessor.Get<IRegionRegistry>().Register(RegionNames.Main, TabRegion);
            // Fails loading at once if the new region exposes no view, instead of failing later
            // inside Select or the appearance calls.
            if (TabRegion.View == null) throw new Exception();

            ViewModel = AppDelegate.Accessor.Get<NavigationViewModel>();
            _shellViewModel = AppDelegate.Accessor.Get<ShellViewModel>();

            View.RideMinimizedView = _rideMinimizedViewController.View;
            this.BindCommand(ViewModel, vm => vm.NavigateToProfile, vc => vc.View.NavMenu.ProfileButton);
            this.BindCommand(ViewModel, vm => vm.NavigateToSettings, vc => vc.View.NavMenu.SettingsButton);
            this.BindCommand(ViewModel, vm => vm.NavigateToSupport, vc => vc.View.NavMenu.SupportButton);
            // Maps a null ride view model to true, so Hidden is set while no ride is minimized and
            // cleared once one is present.
            var converter = new DelegateBindingTypeConverter<RideMinimizedViewModel, bool>(x => x == null);
            //NOTE:  nothing smarter to do here, since we are explicitly "hiding" the minimized view when the user navigates away from the minimized view
            this.OneWayBind(ViewModel, vm => vm.RideMinimizedViewModel, vc => vc.View.RideMinimizedView.Hidden, vmToViewConverterOverride:converter);

            // Hands the same view model to the child controller, so the panel shows whichever ride
            // the navigation view model currently holds.
            this.OneWayBind(ViewModel, vm => vm.RideMinimizedViewModel, vc => vc._rideMinimizedViewController.ViewModel);

            // ObserveOn marshals each flag change to the main thread, where AppKit views have to
            // be updated.
            this.WhenAnyValue(vc => vc._shellViewModel.IsInternetUnavailable)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(unavailable => { View.ShowNoInternetWarning = unavailable; });
            this.WhenAnyValue(vc => vc._shellViewModel.IsUpdateAvailable)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(available => { View.ShowElectronUpdateView = available; });

            // Replays a tab chosen through Select before the view loaded, when TabRegion did not
            // yet exist.
            if (!string.IsNullOrWhiteSpace(_selectedName))
                TabRegion.Select(_selectedName);
        }

        public override void WillAppear() {
            base.WillAppear();
            TabRegion.WillAppear();
        }

        public override void WillDisappear() {
            base.WillDisappear();
            TabRegion.WillDisappear();
        }

        string _selectedName;

        /// <summary>
        /// Stores the name first so a call made before ViewDidLoad is applied there; the
        /// null-conditional skips selection until TabRegion is created.
        /// </summary>
        public void Select(string name) { _selectedName = name; TabRegion?.Select(name); }
    }
}
