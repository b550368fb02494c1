/*
 * Hosts the workouts screen. Once its view loads, it builds a tab region over the view's content
 * and tab containers, registers it in the region registry, and adds five workout tabs. Tab
 * selection, the refresh button and the search box are relayed to WorkoutsViewModel. Each appear
 * and disappear event is forwarded to the tab region after the base call.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class WorkoutsViewController : ViewController<WorkoutsView, WorkoutsViewModel>
    {
        private WorkoutsTabRegion _tabRegion;

        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();


            AppDelegate.Accessor.Get<IRegionRegistry>().Register(RegionNames.Workouts, _tabRegion = new WorkoutsTabRegion(View.ContentContainer, View.TabsContainer));

            // The region must expose a view before any tab is registered; otherwise loading the
            // view fails with an exception.
            if (_tabRegion.View == null) throw new Exception();

            RegisterTabs();
            
            // Each time ViewModel changes, a new subscription to tab selection is made. A selected
            // tab that is both a workouts view model and ITitled updates the selected tab by its
            // title.
            this.WhenAnyValue(vc => vc.ViewModel).Subscribe(_ =>
            {
                _tabRegion.SelectionChanged.OfType<IWorkoutsViewModel>().Subscribe(vm =>
                {
                    if (vm is ITitled titled)
                        ViewModel?.UpdateSelectedTab(titled.Title, vm);
                });
            }).RegisterWith(this);



            Observable.FromEventPattern(ev => View.RefreshControl.RefreshButton.Activated += ev, 
                ev => View.RefreshControl.RefreshButton.Activated -= ev).Subscribe(_ =>
            {
                // ViewModel is read at click time, so the button acts on whichever model is
                // current when it is clicked.
                ViewModel.RefreshCommand.ExecuteCommand();
            }).RegisterWith(this);
            
            this.OneWayBind(ViewModel, vm => vm.IsSynchronizing, vc => vc.View.RefreshControl.IsSyncing).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.SyncStatus, vc => vc.View.RefreshControl.SyncStatus.StringValue).RegisterWith(this);
            this.WhenAnyObservable(vc => vc.View.SearchBox.Input.TextChanged).Subscribe(_ =>
            {
                // When the box is emptied, Term is set to an empty string straight from the
                // TextChanged event, in addition to the two-way binding below.
                if (string.IsNullOrEmpty(View.SearchBox.Input.StringValue))
                    ViewModel.FiltersViewModel.Term = string.Empty;
            }).RegisterWith(this);
            this.Bind(ViewModel, vm => vm.FiltersViewModel.Term, vc => vc.View.SearchBox.Input.StringValue).RegisterWith(this);
        }

        public override void WillAppear()
        {
            base.WillAppear();
            // _tabRegion is created only in ViewDidLoad, so these forwards do nothing before the
            // view has loaded.
            _tabRegion?.WillAppear();
        }

        public override void DidAppear()
        {
            base.DidAppear();
            _tabRegion?.DidAppear();
        }

        public override void WillDisappear()
        {
            base.WillDisappear();
            _tabRegion?.WillDisappear();
        }

        public override void DidDisappear()
        {
            base.DidDisappear();
            _tabRegion?.DidDisappear();
        }

        private void RegisterTabs()
        {
            // Tabs come from the WorkoutsViewModel resolved through AppDelegate.Accessor and are
            // added in this order: all, favorite, team, video and custom.
            var vm = AppDelegate.Accessor.Get<WorkoutsViewModel>();
            _tabRegion.RegisterTab(vm.AllWorkoutsViewModel);
            _tabRegion.RegisterTab(vm.FavoriteWorkoutsViewModel);
            _tabRegion.RegisterTab(vm.TeamWorkoutsViewModel);
            _tabRegion.RegisterTab(vm.VideoWorkoutsViewModel);
            _tabRegion.RegisterTab(vm.CustomWorkoutsViewModel);
        }
    }
}
