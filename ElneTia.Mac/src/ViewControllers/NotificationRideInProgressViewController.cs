/*
 * Binds the Resume, Start New and Cancel buttons to the ride-in-progress view model's commands.
 * The notification is removed when the first of them runs. Whenever the view model changes, the
 * dismissal subscription is rebuilt, and the previous one is kept in a field so it can be
 * deregistered first.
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
	public class NotificationRideInProgressViewController : ViewController<NotificationRideInProgressView, RideInProgressViewModel>
	{
	    /// <summary>
	    /// Dismissal subscription for the current view model; it stays null until the first view
	    /// model change.
	    /// </summary>
	    private IDisposable _subscription;

		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Resume
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.Resume, 
						view						=> view.View.ResumeButton)
					.RegisterWith(this);

			// Start New
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.StartNew, 
						view						=> view.View.StartNewButton)
					.RegisterWith(this);

			// Cancel
			this	.BindCommand(ViewModel,
						viewModel					=> viewModel.Close,
						view						=> view.View.CancelButton)
					.RegisterWith(this);

			this.WhenAnyValue(vc => vc.ViewModel)
				.Subscribe(OnViewModelChanged)
				.RegisterWith(this);
				
		}

	    private void OnViewModelChanged(RideInProgressViewModel viewModel)
	    {
            if (_subscription != null)
	        {
                Deregister(_subscription, true);
	        }

	        // The chained Amb picks whichever of Resume, StartNew or Close (bound to the Cancel
	        // button) emits first. It reads the ViewModel property rather than the parameter.
	        _subscription = ViewModel.Resume.Amb(ViewModel.StartNew).Amb(ViewModel.Close).Subscribe(OnNotificationClosed).RegisterWith(this);
	    }

	    private void OnNotificationClosed(System.Reactive.Unit x) {
                ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel);
            }
	}
}
