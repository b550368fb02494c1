using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Tells that the FTP is invalid; the ride's owner acts on the command chosen.
    /// </summary>
    public class FtpIsInvalidViewModel : ViewModel
    {
        public FtpIsInvalidViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Discard { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });
    }
}
