/*
 * Binds the threshold notification's view model to its view: the three command buttons, the title,
 * the current value, and an editable new value with its error flag. A subscription on the entered
 * text and the error flag shows or hides the error label and enables or disables the accept
 * button. Each time the view model changes, it listens to the save, ignore and discard commands
 * together, and the first of them to fire removes that view model from both ride notification
 * regions.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class NotificationThresholdsViewController : ViewController<NotificationThresholdsView, FtpRecommendationViewModel>
    {
        protected override void ViewDidLoad()
        {
            base.ViewDidLoad();

            this.BindCommand(ViewModel, vm => vm.SaveFtp, vc => vc.View.AcceptButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.Ignore, vc => vc.View.IgnoreButton).RegisterWith(this);
            this.BindCommand(ViewModel, vm => vm.DiscardWorkout, vc => vc.View.DiscardButton).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.Title, vc => vc.View.Title.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.CurrentFtp, vc => vc.View.NewFtp.CurrentValue).RegisterWith(this);
            this.Bind(ViewModel, vm => vm.NewFtp, vc => vc.View.NewFtp.NewValue.StringValue).RegisterWith(this);
            // The error flag is also set directly by HandleFtpError, so the view can mark the
            // field as errored for empty text even when the view model's flag is false.
            this.Bind(ViewModel, vm => vm.FtpError, vc => vc.View.NewFtp.NewValue.Errored).RegisterWith(this);
            // Fires on every edit as well as on view model error changes, so the accept button
            // follows the typed text.
            this.WhenAnyValue(v => v.View.NewFtp.NewValue.StringValue, v => v.ViewModel.FtpError)
                .Subscribe(x => HandleFtpError(x.ToTuple()))
                .RegisterWith(this);

            this.WhenAnyValue(v => v.ViewModel.ShowDiscardButton)
                .Subscribe(show => View.SetDiscardButtonVisibility(show))
                .RegisterWith(this);

            this.WhenAnyValue(vc => vc.ViewModel)
                .Subscribe(_ =>
                {
                    // Amb follows only the command that produces a value first, so one press
                    // triggers the removal and the other two commands are then ignored by this
                    // subscription.
                    Observable.Amb(ViewModel.SaveFtp,
                            ViewModel.Ignore,
                            ViewModel.DiscardWorkout)
                        .Subscribe(x =>
                        {
                            // Removed from both the inline region and the window region, so the
                            // notification disappears wherever it was shown.
                            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotification, ViewModel);
                            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotificationWindow, ViewModel);
                        })
                        .RegisterWith(this);
                })
                .RegisterWith(this);
        }

        /// <summary>
        /// Item1 is the typed text and Item2 the view model's error flag. For example, ("", false)
        /// still counts as an error because the text is empty, while ("250", false) clears the
        /// error and enables accept.
        /// </summary>
        private void HandleFtpError(Tuple<string, bool> vals)
        {
            var newFtp = vals.Item1;

            if (vals.Item2 || string.IsNullOrEmpty(newFtp))
            {
                View.FtpErrorLabel.Hidden = false;
                View.NewFtp.NewValue.Errored = true;
                View.AcceptButton.Enabled = false;
            }
            else
            {
                View.FtpErrorLabel.Hidden = true;
                View.NewFtp.NewValue.Errored = false;
                View.AcceptButton.Enabled = true;
            }
        }
    }
}
