/*
 * Binds Continue and Cancel to the data loss warning view model. After the first of the two
 * commands runs, the view model is removed from both ride notification regions.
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
	public class NotificationWorkoutDataLossWarningViewController : ViewController<NotificationWorkoutDataLossWarningView, WorkoutDataLossWarningViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Continue
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.Continue, 
						view						=> view.View.ContinueButton)
					.RegisterWith(this);

			// Cancel
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.Cancel,
						view						=> view.View.CancelButton)
					.RegisterWith(this);

			// A new Amb subscription is made for each ViewModel value, including the first, and
			// only the command that emits first triggers the removal.
			this.WhenAnyValue(vc => vc.ViewModel)
				.Subscribe(_ => 
					ViewModel
						.Continue
						.Amb(ViewModel.Cancel)	
						.Subscribe(x => {
							// Both regions are cleared of the same view model instance, with the
							// presentation engine looked up from the Accessor each time.
							ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotification, ViewModel);
							ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotificationWindow, ViewModel);
						})
						.RegisterWith(this))
				.RegisterWith(this);
				
		}
	}
}
