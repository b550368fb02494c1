/*
 * Handles a workout record deletion prompt. Delete runs the view model's command and then removes
 * the view model from both the notification and modal regions, while Cancel removes it only from
 * the notification region.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class NotificationWorkoutRecordDeletionViewController : ViewController<NotificationWorkoutRecordDeletionView, WorkoutRecordDeletionViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Delete
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.Delete, 
						view						=> view.View.DeleteButton)
					.RegisterWith(this);

            // WhenAnyObservable follows the Delete command of whatever view model is current, so
            // the removal runs on every execution and switches over when ViewModel changes.
            this.WhenAnyObservable(vc => vc.ViewModel.Delete)
                .Subscribe(_ => {
                    ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel);
                    ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Modal, ViewModel);
                })
                .RegisterWith(this);
            

			// Cancel
            Observable.FromEventPattern(a => View.CancelButton.Activated += a,
                                        a => View.CancelButton.Activated -= a)
                .Subscribe(_ => ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel))
                .RegisterWith(this);
		}
	}
}
