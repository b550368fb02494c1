/*
 * Wires the device help screen: the close button and the support and help center links run view
 * model commands. A link in the ANT help text whose value starts with "USB" runs the USB extension
 * command. Each time Cancel executes, the view model is removed from the modal region, closing the
 * dialog.
 */
using AppKit;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;
using System.Reactive.Subjects;

namespace ElneTia.Mac.ViewControllers
{
	public class DeviceHelpViewController : ViewController<DeviceHelpView, DeviceHelpViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.BindCommand( ViewModel, vm => vm.Cancel, v => v.View.Footer.CloseButton ).RegisterWith( this );

			this.BindCommand( ViewModel, vm => vm.ContactSupport, v => v.View.Content.LinksView.SupportLink ).RegisterWith( this );

			this.BindCommand( ViewModel, vm => vm.OpenHelpCenter, v => v.View.Content.LinksView.HelpCenterLink ).RegisterWith( this );

			// The help view's LinkClicked event is wrapped as an observable. The match ignores
			// case, and other links do nothing here.
			Observable.FromEventPattern<EventArgs<string>>( ev => View.Content.AntHelpView.LinkClicked += ev, ev => View.Content.AntHelpView.LinkClicked -= ev )
				.Subscribe( e =>
				{
					if ( e.EventArgs.Item.StartsWith( "USB", StringComparison.OrdinalIgnoreCase ) )
					{
						ViewModel.GoToUsbExtension.ExecuteCommand();
					}
				} );

			// WhenAnyObservable follows the current ViewModel's Cancel command, so a close through
			// the bound close button also removes the modal.
			this.WhenAnyObservable( vc => vc.ViewModel.Cancel ).Subscribe(
				_ => ViewModel.Accessor.Get<IPresentationEngine>().Remove( RegionNames.Modal, ViewModel ) );
		}
	}
}
