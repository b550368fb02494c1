using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Help for pairing devices, with links to support, the help center and the USB extension.
    /// </summary>
    public class DeviceHelpViewModel : ViewModel
    {
        public DeviceHelpViewModel(IAccessor accessor) : base(accessor)
        {
        }

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> ContactSupport { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> OpenHelpCenter { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> GoToUsbExtension { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });
    }
}
