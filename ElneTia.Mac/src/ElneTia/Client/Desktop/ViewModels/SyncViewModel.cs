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
    /// The first sync after sign-in: who is signed in, the progress text, and Continue once it is complete.
    /// </summary>
    public class SyncViewModel : ViewModel
    {
        public SyncViewModel(IAccessor accessor) : base(accessor)
        {
            // Continue leaves for the main content, and only once the sync is complete.
            Dismiss = ReactiveCommand.Create(() => Accessor.Get<IPresentationEngine>().ActivateRegionContainers(RegionNames.Main),
                this.WhenAnyValue(x => x.IsComplete));
        }

        /// <summary>
        /// Runs the sync for the signed-in member, showing each step; Continue is enabled when it
        /// ends, also when it failed, so the member can go on with what is already local.
        /// </summary>
        public void Start()
        {
            Username = Accessor.Get<IMemberService>().CurrentMember?.Username;
            Register(ProfileViewModel.DownloadAvatar(Accessor).ObserveOn(RxApp.MainThreadScheduler).Subscribe(x => Avatar = x));
            var progress = new Subject<string>();
            Register(progress);
            Register(progress.ObserveOn(RxApp.MainThreadScheduler).Subscribe(x => ProgressMessage = x));
            Register(Observable.FromAsync(() => Accessor.Get<ISynchronizationService>().SynchronizeAsync(progress))
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(
                    _ => IsComplete = true,
                    ex =>
                    {
                        Logger.WriteLine($"First sync failed: {ex}", GetType().Name);
                        IsComplete = true;
                    }));
        }

        IFileId _avatar;

        public IFileId Avatar
        {
            get { return _avatar; }
            set { this.RaiseAndSetIfChanged(ref _avatar, value); }
        }

        string _username;

        public string Username
        {
            get { return _username; }
            set { this.RaiseAndSetIfChanged(ref _username, value); }
        }

        string _progressMessage;

        public string ProgressMessage
        {
            get { return _progressMessage; }
            set { this.RaiseAndSetIfChanged(ref _progressMessage, value); }
        }

        bool _isComplete;

        public bool IsComplete
        {
            get { return _isComplete; }
            set { this.RaiseAndSetIfChanged(ref _isComplete, value); }
        }

        public ReactiveCommand<Unit, Unit> Dismiss { get; }
    }
}
