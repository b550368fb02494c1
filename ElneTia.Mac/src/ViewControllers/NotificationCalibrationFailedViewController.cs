/*
 * Binds the Try Again and Cancel buttons to the calibration failure view model's commands. Once
 * either command runs, the notification is dismissed by removing the view model from the
 * notification region.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class NotificationCalibrationFailedViewController : ViewController<NotificationCalibrationFailedView, CalibrationFailureViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Try Again
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.TryAgain, 
						view						=> view.View.TryAgainButton)
					.RegisterWith(this);

			// Cancel
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.Cancel,
						view						=> view.View.CancelButton)
					.RegisterWith(this);

			// Each ViewModel value, the initial one included, starts a fresh subscription. Amb
			// follows whichever of TryAgain or Cancel emits first and ignores the other, so the
			// first button used triggers the removal.
			this.WhenAnyValue(vc => vc.ViewModel)
				.Subscribe(_ => 
					ViewModel
						.TryAgain
						.Amb(ViewModel.Cancel)	
						.Subscribe(x => ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel))
						.RegisterWith(this))
				.RegisterWith(this);
				
		}
	}
}
