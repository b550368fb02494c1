/*
 * Shows the calibration success notification. Its two buttons run the view model's Accept and
 * Retry commands, and the first of these to fire removes the view model from the Notification
 * region.
 */
using System;
using System.Reactive.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Extensions;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Views;
using ReactiveUI;

namespace ElneTia.Mac.ViewControllers
{
	public class NotificationCalibrationSuccessViewController : ViewController<NotificationCalibrationSuccessView, CalibrationSuccessViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.BindCommand(ViewModel, vm => vm.Accept, vc => vc.View.AcceptButton).RegisterWith(this);
			this.BindCommand(ViewModel, vm => vm.Retry, vc => vc.View.RetryButton).RegisterWith(this);

			this.WhenAnyValue(vc => vc.ViewModel).Subscribe(_ => 
			{
				// Amb follows only the command that emits first, so one click on either button
				// removes the notification. A new subscription is made each time ViewModel
				// changes.
				Observable.Amb(ViewModel.Accept, ViewModel.Retry)
					.Subscribe(x => 
					{
						ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel);
					}).RegisterWith(this);
			}).RegisterWith(this);
		}
	}
}
