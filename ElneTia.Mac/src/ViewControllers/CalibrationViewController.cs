/*
 * Shows speed calibration: text from a SpindownViewModel is bound one way onto the view's labels.
 * When the view model signals an accepted calibration result, the presentation engine removes the
 * view model from the modal region. All bindings and the subscription are registered with the
 * controller.
 */
using AppKit;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class CalibrationViewController : ViewController<CalibrationView, SpindownViewModel>, IDisposableViewController
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.OneWayBind( ViewModel, vm => vm.CurrentSpeedText, vc => vc.View.Content.CurrentSpeed.StringValue ).RegisterWith( this );
			this.OneWayBind( ViewModel, vm => vm.Units, vc => vc.View.Content.Units.StringValue ).RegisterWith( this );
			this.OneWayBind( ViewModel, vm => vm.InstructionHeading, vc => vc.View.Content.InstructionHeading.StringValue ).RegisterWith( this );
			this.OneWayBind( ViewModel, vm => vm.InstructionDetail, vc => vc.View.Content.InstructionDetail.StringValue ).RegisterWith( this );

			this.WhenAnyObservable( v => v.ViewModel.CalibrationResultAccepted ).Subscribe( _ => 
			{
				// This runs for each value CalibrationResultAccepted emits and is what closes the
				// calibration modal.
				ViewModel.Accessor.Get<IPresentationEngine>().Remove( RegionNames.Modal, ViewModel );
			} ).RegisterWith( this );
		}
	}
}
