using System;
using System.Reactive;
using System.Windows.Input;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The calendar tab: the sync state and the calendar's commands.
    /// </summary>
    public class CalendarViewModel : ViewModel, ITitled
    {
        bool _isSynchronizing;
        string _syncStatus;
        bool _isLoading;

        public CalendarViewModel(IAccessor accessor) : base(accessor)
        {
            // Refreshing runs a sync, and adding events or opening the calendar online go through
            // the calendar and browser services, which come with their own issues.
            RefreshCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Refreshing needs the synchronization service."));
            AddEventCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Adding calendar events needs the calendar service."));
            ViewOnlineCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Viewing the calendar online needs the browser service."));
        }

        public string Title => "Calendar";

        public DateTime Today => DateTime.Today;

        public ICommand RefreshCommand { get; }

        public ReactiveCommand<Unit, Unit> AddEventCommand { get; }

        public ReactiveCommand<Unit, Unit> ViewOnlineCommand { get; }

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

        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.RaiseAndSetIfChanged(ref _isLoading, value); }
        }
    }
}
