/*
 * Binds the discard and cancel buttons to the view model's commands and, for each view model
 * assigned to the controller, removes that view model from two presentation regions once either
 * command produces a result.
 */
using System;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class NotificationFtpIsInvalidViewController : ViewController<NotificationFtpIsInvalidView, FtpIsInvalidViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.BindCommand(ViewModel, vm => vm.Discard, vc => vc.View.DiscardButton)
                .RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.Cancel, vc => vc.View.CancelButton)
                .RegisterWith(this);

            // WhenAnyValue emits the current view model and every later replacement, so the
            // removal subscription below is made again for each one.
            this.WhenAnyValue(vc => vc.ViewModel)
                .Subscribe(_ =>
                {
                    // Amb follows only the command that emits first; after that, results from the
                    // other command do not reach this handler.
                    Observable.Amb(ViewModel.Discard, ViewModel.Cancel)
                        .Subscribe(x =>
                        {
                            // The view model is removed from both the notification region and the
                            // notification window region.
                            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotification, ViewModel);
                            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotificationWindow, ViewModel);
                        })
                        .RegisterWith(this);
                })
                .RegisterWith(this);
        }
    }
}
