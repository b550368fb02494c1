using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Tells that no valid FTP came out of the ride; Continue (Cancel) rides on, Discard drops the ride
    /// through the model's DiscardRide.
    /// </summary>
    public class FtpIsInvalidViewModel : ItemViewModel<FtpIsInvalidModel>
    {
        public FtpIsInvalidViewModel(IAccessor accessor) : base(accessor)
        {
            Discard = ReactiveCommand.Create(() => Model?.DiscardRide?.Invoke());
        }

        public ReactiveCommand<Unit, Unit> Discard { get; }

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
