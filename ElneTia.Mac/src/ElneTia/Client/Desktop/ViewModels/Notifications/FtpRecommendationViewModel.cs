/*
 * Keeps the FTP entry in step with its model and its check. Each new model fills in the current
 * and recommended values. Every change to NewFtp re-runs the range test that enables or disables
 * SaveFtp. Saving writes the parsed value onto the current member and awaits the member service.
 */
using System;
using System.Globalization;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Recommends a new FTP after a ride; the typed value is in error unless it is a whole number
    /// from 1 to 1000, and only a valid value can be saved, as the member's FTP locally and on the
    /// server. Ignore keeps the FTP; Discard drops the ride through the model's DiscardRide.
    /// </summary>
    public class FtpRecommendationViewModel : ItemViewModel<FtpRecommendationModel>
    {
        string _title;
        int _currentFtp;
        string _newFtp;
        bool _ftpError;
        bool _showDiscardButton;

        public FtpRecommendationViewModel(IAccessor accessor) : base(accessor)
        {
            // Runs on every change, including the first null value, which counts as an error.
            // Example: 250 passes, while 0, 1001 and 12.5 fail.
            this.WhenAnyValue(x => x.NewFtp)
                .Subscribe(x =>
                {
                    int value;
                    FtpError = !int.TryParse(x, out value) || value < 1 || value > 1000;
                })
                .RegisterWith(this);
            this.WhenAnyValue(x => x.Model)
                .Where(x => x != null)
                .Subscribe(x =>
                {
                    CurrentFtp = x.CurrentFtp;
                    // Formatted with the current culture, the same culture SaveFtp parses with, so
                    // the recommended value passes the check and parses back unchanged.
                    NewFtp = x.NewFtp.ToString(CultureInfo.CurrentCulture);
                    // The discard choice appears only when the model brings a DiscardRide action.
                    ShowDiscardButton = x.DiscardRide != null;
                })
                .RegisterWith(this);

            Title = "Update Your FTP";
            SaveFtp = ReactiveCommand.CreateFromTask(async () =>
            {
                var memberService = Accessor.Get<IMemberService>();
                var member = memberService.CurrentMember;
                // The command is enabled only while FtpError is false, so NewFtp holds a whole
                // number from 1 to 1000 here.
                member.Ftp = int.Parse(NewFtp, CultureInfo.CurrentCulture);
                await memberService.SaveAsync(member);
            }, this.WhenAnyValue(x => x.FtpError, error => !error));
            DiscardWorkout = ReactiveCommand.Create(() => Model?.DiscardRide?.Invoke());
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

        /// <summary>
        /// Does nothing itself, so the FTP stays as it was.
        /// </summary>
        public ReactiveCommand<Unit, Unit> Ignore { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> DiscardWorkout { get; }
    }
}
