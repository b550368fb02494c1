/*
 * Shows the no-power notification and wires its Pair Devices and Ignore buttons to the view
 * model's commands. It then watches the model's nullable IgnoreNoPowerWarning flag and reacts only
 * once that flag holds a value. At that point it takes the view model out of both ride
 * notification regions. If the value is false, it also closes the current ride. The bindings and
 * the subscription are all passed to RegisterWith(this).
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class NotificationNoPowerViewController : ViewController<NotificationNoPowerView, NoPowerViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Associate 'Pair Devices' button with ViewModel's GotoDevicePairing command.
            this.BindCommand(ViewModel,
                             vm => vm.GotoDevicePairing,
                             vc => vc.View.PairDevicesButton).RegisterWith(this);

            // Associate 'Ignore' button with ViewModel's IgnoreNoPowerWarning command.
            this.BindCommand(ViewModel,
                             vm => vm.IgnoreNoPowerWarning,
                             vc => vc.View.IgnoreButton).RegisterWith(this);

            // Once IgnoreNoPowerWarning has a value, remove the notification and close the ride unless it is ignored.
            this.WhenAnyValue(vc => vc.ViewModel.Model.IgnoreNoPowerWarning)
                .Where(i => i.HasValue)
                .Select(i => i.Value)
                .Subscribe(ignore =>
                           {
                               // Removal from both regions happens whether the value is true or
                               // false; a null value never reaches this handler because of the
                               // Where filter.
                               ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotification, ViewModel);
                               ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotificationWindow, ViewModel);

                               // A false value closes the ride held in the shell's
                               // RideModelCache.Current; a true value only dismisses the
                               // notification.
                               if(!ignore)
                                   AppDelegate.MainWindowController.CloseRide(ViewModel.Accessor.Get<ShellViewModel>().RideModelCache.Current, true);
                           }).RegisterWith(this);
        }
    }
}
