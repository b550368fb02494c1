/*
 * Wires the workout-end notification's Save, Discard and Cancel buttons to the view model's
 * commands, then watches the commands so the notification is taken down once the user picks one. A
 * new watch is set up for each view model the controller is given, and each outcome removes that
 * view model from both the inline and window notification regions.
 */
namespace ElneTia.Mac.ViewControllers
{
    using System;
    using System.Reactive.Linq;
    using ElneTia.Extensions;
    using Client.Desktop;
    using Client.Desktop.ViewModels.Notifications;
    using ReactiveUI;

    public class NotificationWorkoutEndViewController : ViewController<Views.NotificationWorkoutEndView, WorkoutEndViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.BindCommand(ViewModel, x => x.Save, x => x.View.SaveButton).RegisterWith(this);
            this.BindCommand(ViewModel, x => x.Discard, x => x.View.DiscardButton).RegisterWith(this);
            this.BindCommand(ViewModel, x => x.Cancel, x => x.View.CancelButton).RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel)
                .Subscribe(_ =>
                {
                    // Amb follows only whichever command emits first, so after one button fires,
                    // the other two commands no longer reach this handler.
                    Observable.Amb(ViewModel.Save, ViewModel.Discard, ViewModel.Cancel)
                              .Subscribe(x =>
                              {
                                  ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotification, ViewModel);
                                  ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotificationWindow, ViewModel);
                              })
                              .RegisterWith(this);
                })
                .RegisterWith(this);
        }
    }
}
