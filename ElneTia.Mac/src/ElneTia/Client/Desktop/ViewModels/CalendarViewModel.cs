using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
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
            // A sync with the server, its steps shown while it runs; the calendar then reads the
            // database again, as after every sync (below). Events are added on the calendar online.
            RefreshCommand = ReactiveCommand.CreateFromObservable(() => Observable.Defer(() =>
            {
                IsSynchronizing = true;
                var progress = new Subject<string>();
                var status = progress.ObserveOn(RxApp.MainThreadScheduler).Subscribe(x => SyncStatus = x);
                return Observable.FromAsync(() => Accessor.Get<ISynchronizationService>().SynchronizeAsync(progress))
                    .Catch<Unit, Exception>(ex =>
                    {
                        Logger.WriteLine($"Refresh failed: {ex}", GetType().Name);
                        return Observable.Return(Unit.Default);
                    })
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .Do(_ =>
                    {
                        status.Dispose();
                        IsSynchronizing = false;
                    });
            }));
            // Once any sync has ended (this refresh, the one a saved or recovered ride starts, any other),
            // the calendar reads the database again, on the main thread.
            Register(Accessor.Get<ISynchronizationService>().Synchronized.Subscribe(_ => RxApp.MainThreadScheduler.Schedule(Reload)));
            AddEventCommand = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar());
            ViewOnlineCommand = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar());
        }

        public string Title => "Calendar";

        /// <summary>
        /// Reads the calendar again after a sync.
        /// </summary>
        protected virtual void Reload()
        {
        }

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
