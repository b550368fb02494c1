/*
 * Offers a device help page's actions as commands. Two of them open fixed web pages through the
 * URL service, one opens the help center, and Cancel does nothing itself, leaving the caller to
 * act when it runs.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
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
            // The support and extension pages are passed as full addresses, while the help center
            // goes through its own URL service method.
            ContactSupport = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().Open("https://www.training-service.example/support"));
            OpenHelpCenter = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenHelpCenter());
            GoToUsbExtension = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().Open("https://www.training-service.example/usb-extension"));
        }

        public ReactiveCommand<Unit, Unit> Cancel { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> ContactSupport { get; }

        public ReactiveCommand<Unit, Unit> OpenHelpCenter { get; }

        public ReactiveCommand<Unit, Unit> GoToUsbExtension { get; }
    }
}
