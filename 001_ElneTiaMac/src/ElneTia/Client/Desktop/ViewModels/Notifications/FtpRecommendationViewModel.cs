using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Recommends a new FTP after a ride; the typed value is in error unless it is a whole number
    /// above zero, and only a valid value can be saved. The ride's owner acts on the command chosen.
    /// </summary>
    public class FtpRecommendationViewModel : ViewModel
    {
        string _title;
        int _currentFtp;
        string _newFtp;
        bool _ftpError;
        bool _showDiscardButton;

        public FtpRecommendationViewModel(IAccessor accessor) : base(accessor)
        {
            this.WhenAnyValue(x => x.NewFtp)
                .Subscribe(x =>
                {
                    int value;
                    FtpError = !int.TryParse(x, out value) || value <= 0;
                })
                .RegisterWith(this);

            SaveFtp = ReactiveCommand.Create(() => { }, this.WhenAnyValue(x => x.FtpError, error => !error));
        }

        public string Title
        {
            get { return _title; }
            set { this.RaiseAndSetIfChanged(ref _title, value); }
        }

        public int CurrentFtp
        {
            get { return _currentFtp; }
            set { this.RaiseAndSetIfChanged(ref _currentFtp, value); }
        }

        public string NewFtp
        {
            get { return _newFtp; }
            set { this.RaiseAndSetIfChanged(ref _newFtp, value); }
        }

        public bool FtpError
        {
            get { return _ftpError; }
            set { this.RaiseAndSetIfChanged(ref _ftpError, value); }
        }

        public bool ShowDiscardButton
        {
            get { return _showDiscardButton; }
            set { this.RaiseAndSetIfChanged(ref _showDiscardButton, value); }
        }

        public ReactiveCommand<Unit, Unit> SaveFtp { get; }

        public ReactiveCommand<Unit, Unit> Ignore { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> DiscardWorkout { get; } = ReactiveCommand.Create(() => { });
    }
}
