/*
 * Gathers the workout library's tab view models and filters, each taken from the accessor at
 * construction, and runs a server sync on demand. RefreshCommand sets IsSynchronizing and feeds
 * progress text into SyncStatus on the main thread. Any sync failure is logged and swallowed. The
 * command then stops the status updates, clears the flag and reloads every tab in turn.
 * SelectedTab changes only through UpdateSelectedTab.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The workout library page: its tabs, the search and filters, and the sync state.
    /// </summary>
    public class WorkoutsViewModel : ViewModel, ITitled
    {
        bool _isSynchronizing;
        string _syncStatus;
        IWorkoutsViewModel _selectedTab;

        public WorkoutsViewModel(IAccessor accessor) : base(accessor)
        {
            AllWorkoutsViewModel = accessor.Get<AllWorkoutsViewModel>();
            FavoriteWorkoutsViewModel = accessor.Get<FavoriteWorkoutsViewModel>();
            TeamWorkoutsViewModel = accessor.Get<TeamWorkoutsViewModel>();
            VideoWorkoutsViewModel = accessor.Get<VideoWorkoutsViewModel>();
            CustomWorkoutsViewModel = accessor.Get<CustomWorkoutsViewModel>();
            FiltersViewModel = accessor.Get<FiltersViewModel>();
            // A sync with the server, its steps shown while it runs; the lists then read the database again.
            RefreshCommand = ReactiveCommand.CreateFromObservable(() => Observable.Defer(() =>
            {
                // Inside Defer, so the flag and a fresh progress subject are set up at each
                // execution rather than once when the command is created.
                IsSynchronizing = true;
                var progress = new Subject<string>();
                // Progress reports can come from any thread; ObserveOn moves SyncStatus updates to
                // the main thread scheduler.
                var status = progress.ObserveOn(RxApp.MainThreadScheduler).Subscribe(x => SyncStatus = x);
                return Observable.FromAsync(() => Accessor.Get<ISynchronizationService>().SynchronizeAsync(progress))
                    .Catch<Unit, Exception>(ex =>
                    {
                        // Catch turns a failure into a single Unit, so the Do below still runs
                        // after a failed sync and the command itself reports no exception.
                        Logger.WriteLine($"Refresh failed: {ex}", GetType().Name);
                        return Observable.Return(Unit.Default);
                    })
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Do(_ =>
                    {
                        // After this, further progress messages no longer reach SyncStatus, which
                        // keeps the last message shown.
                        status.Dispose();
                        IsSynchronizing = false;
                        // The tabs reload after success and after failure alike, each in this
                        // order.
                        AllWorkoutsViewModel.Reload();
                        FavoriteWorkoutsViewModel.Reload();
                        TeamWorkoutsViewModel.Reload();
                        VideoWorkoutsViewModel.Reload();
                        CustomWorkoutsViewModel.Reload();
                    });
            }));
        }

        /// <summary>
        /// A fixed title, whatever tab is chosen.
        /// </summary>
        public string Title => "Workouts";

        public AllWorkoutsViewModel AllWorkoutsViewModel { get; }

        public FavoriteWorkoutsViewModel FavoriteWorkoutsViewModel { get; }

        public TeamWorkoutsViewModel TeamWorkoutsViewModel { get; }

        public VideoWorkoutsViewModel VideoWorkoutsViewModel { get; }

        public CustomWorkoutsViewModel CustomWorkoutsViewModel { get; }

        public FiltersViewModel FiltersViewModel { get; }

        public ReactiveCommand<Unit, Unit> RefreshCommand { get; }

        public bool IsSynchronizing
        {
            get { return _isSynchronizing; }
            set { this.RaiseAndSetIfChanged(ref _isSynchronizing, value); }
        }

        public string SyncStatus
        {
            get { return _syncStatus; }
            set { this.RaiseAndSetIfChanged(ref _syncStatus, value); }
        }

        public IWorkoutsViewModel SelectedTab
        {
            get { return _selectedTab; }
            private set { this.RaiseAndSetIfChanged(ref _selectedTab, value); }
        }

        /// <summary>
        /// SelectedTab has a private setter, so this is the only way to change it from outside.
        /// </summary>
        public void UpdateSelectedTab(string title, IWorkoutsViewModel viewModel)
        {
            SelectedTab = viewModel;
        }
    }
}
