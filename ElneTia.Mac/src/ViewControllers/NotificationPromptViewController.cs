/*
 * Shows a notification prompt with a title, a message and four colored buttons, all taken from the
 * view model. When the view loads, each text is bound one way into the view, and each button's
 * Activated event becomes an observable that runs the matching view model command. After any
 * command runs, the prompt is removed from three presentation regions.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Extensions;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class NotificationPromptViewController : ViewController<NotificationPromptView, PromptViewModel>
	{
		protected override void ViewDidLoad()
		{
			// The base call comes first so the view and its controls exist before the bindings and
			// event subscriptions below use them.
			base.ViewDidLoad();

			// bindings
			this
				.OneWayBind(ViewModel, vm => vm.Title, vc => vc.View.Title.StringValue)
				.RegisterWith(this);

			this
				.OneWayBind(ViewModel, vm => vm.Message, vc => vc.View.TextDescription.StringValue)
				.RegisterWith(this);

			this
				.OneWayBind(ViewModel, vm => vm.BlueButtonText, vc => vc.View.BlueButtonText)
				.RegisterWith(this);

			this
				.OneWayBind(ViewModel, vm => vm.GrayButtonText, vc => vc.View.GrayButtonText)
				.RegisterWith(this);

			this
				.OneWayBind(ViewModel, vm => vm.GreenButtonText, vc => vc.View.GreenButtonText)
				.RegisterWith(this);

			this
				.OneWayBind(ViewModel, vm => vm.RedButtonText, vc => vc.View.RedButtonText)
				.RegisterWith(this);

			// events
			Observable
				.FromEventPattern(e => View.BlueButton.Activated += e, e => View.BlueButton.Activated -= e)
				.Subscribe(_ => Execute(ViewModel.BlueClick))
				.RegisterWith(this);

			Observable
				.FromEventPattern(e => View.GrayButton.Activated += e, e => View.GrayButton.Activated -= e)
				.Subscribe(_ => Execute(ViewModel.GrayClick))
				.RegisterWith(this);

			Observable
				.FromEventPattern(e => View.GreenButton.Activated += e, e => View.GreenButton.Activated -= e)
				.Subscribe(_ => Execute(ViewModel.GreenClick))
				.RegisterWith(this);

			Observable
				.FromEventPattern(e => View.RedButton.Activated += e, e => View.RedButton.Activated -= e)
				.Subscribe(_ => Execute(ViewModel.RedClick))
				.RegisterWith(this);
		}

		/// <summary>
		/// Runs the given command with a null parameter, then closes the prompt.
		/// </summary>
		void Execute(ICommand command)
		{
            // The command runs while the view model is still presented; removal happens only after
            // Execute returns.
            command.Execute(null);

            // Close window
            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.Notification, ViewModel);
            // The same view model is removed from each notification region in turn.
            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotification, ViewModel);
            ViewModel.Accessor.Get<IPresentationEngine>().Remove(RegionNames.RideNotificationWindow, ViewModel);
        }
	}
}
