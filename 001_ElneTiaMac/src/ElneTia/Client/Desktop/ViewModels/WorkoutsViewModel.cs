using System;
using System.Windows.Input;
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
            CustomWorkoutsViewModel = accessor.Get<CustomWorkoutsViewModel>();
            FiltersViewModel = accessor.Get<FiltersViewModel>();
            // Refreshing runs a sync, which comes with the sync issue.
            RefreshCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Refreshing needs the synchronization service."));
        }

        public string Title => "Workouts";

        public AllWorkoutsViewModel AllWorkoutsViewModel { get; }

        public FavoriteWorkoutsViewModel FavoriteWorkoutsViewModel { get; }

        public TeamWorkoutsViewModel TeamWorkoutsViewModel { get; }

        public CustomWorkoutsViewModel CustomWorkoutsViewModel { get; }

        public FiltersViewModel FiltersViewModel { get; }

        public ICommand RefreshCommand { get; }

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

        public void UpdateSelectedTab(string title, IWorkoutsViewModel viewModel)
        {
            SelectedTab = viewModel;
        }
    }
}
