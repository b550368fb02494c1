/*
 * Wires the PowerBeam Pro searching notification view to its view model: the cancel button runs
 * the view model's Cancel command, and each time that command produces a result the notification
 * is removed from its region.
 */
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using System;
using System.Reactive;
using System.Reactive.Linq;
using ElneTia.Mac.Views;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Mac.ViewControllers
{
	public class NotificationPowerBeamProSearchingViewController : ViewController<NotificationPowerBeamProSearchingView, PowerBeamProSearchingViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();
			this.BindCommand(ViewModel, vm => vm.Cancel, vc => vc.View.CancelButton)
				.RegisterWith(this);
            
            // The command's results are observed rather than the button's click, so removal runs
            // after Cancel executes, whatever triggered it.
            this.WhenAnyObservable(vc => vc.ViewModel.Cancel)
                .Subscribe(_ =>
                {
                    ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel);
                })
                .RegisterWith(this);
        }
	}
}
