using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Extensions;
using ElneTia.Mac.Views;
using AppKit;

namespace ElneTia.Mac.ViewControllers
{
    /// <summary>
    /// The view controller for the notification calendar onboarding experience
    /// </summary>
    public class NotificationCalendarOnboardingViewController : ViewController<NotificationCalendarOnboardingView, CalendarOnboardingViewModel>
    {
        /// <summary>
        /// Called when the view loads
        /// </summary>
        protected override void ViewDidLoad()
        {
            // Bind the top content
            this.OneWayBind(ViewModel, x => x.IsOnPlan, x => x.View.IsOnPlan)
                .RegisterWith(this);
            
            // When they click "dismiss"
            Observable.FromEventPattern(
                    h => View.CloseButton.Activated += h,
                    h => View.CloseButton.Activated -= h)
                .Subscribe(_ => Close())
                .RegisterWith(this);
            
            // When they click "confirm"
            Observable.FromEventPattern(
                    h => View.ConfirmButton.Activated += h,
                    h => View.ConfirmButton.Activated -= h)
                .Subscribe(_ => Confirm())
                .RegisterWith(this);
        }

        /// <summary>
        /// Called when the user chooses to confirm their readiness
        /// </summary>
        async Task Confirm()
        {
            // Waits for the confirm command before closing, so the modal stays up until it
            // finishes. If the command throws, Close is never reached.
            await ViewModel.Confirm.Execute();
            
            // Close the modal
            Close();
        }

        /// <summary>
        /// Removes the view model from the notification regions
        /// </summary>
        void Close()
        {
            // Removes the view model from every notification region, so dismissing works whichever
            // of the three it was shown in. Each Remove call is made regardless of the others.
            ViewModel.Accessor
                .Get<IPresentationEngine>()
                .Remove(RegionNames.Notification, ViewModel);

            ViewModel.Accessor
                .Get<IPresentationEngine>()
                .Remove(RegionNames.RideNotification, ViewModel);

            ViewModel.Accessor
                .Get<IPresentationEngine>()
                .Remove(RegionNames.RideNotificationWindow, ViewModel);
        }
    }
}
