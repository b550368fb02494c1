/*
 * Wires the two buttons of a notification view: Learn More runs the view model's command, while
 * Ignore removes the view model from the notification region through the presentation engine.
 */
using System;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class NotificationAntUsbOneViewController : ViewController<NotificationAntUsbOneView, NotificationAntUsbOneViewModel>
	{
		/// <summary>
		/// Ignore listens to the button's Activated event directly rather than to a command, so
		/// Learn More only runs its command and leaves the notification shown.
		/// </summary>
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Learn More
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.LearnMore, 
						view						=> view.View.LearnMoreButton)
					.RegisterWith(this);

			// Ignore 
            Observable.FromEventPattern(ev => View.IgnoreButton.Activated += ev,
                                        ev => View.IgnoreButton.Activated -= ev)
                .Subscribe(_ => ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel))
                .RegisterWith(this);
		}
	}
}
