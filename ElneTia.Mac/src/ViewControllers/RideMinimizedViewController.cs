/*
 * Drives the minimized ride button: interval time remaining, total time, workout name and the
 * OxyPlot plot model flow one way from the view model into the button. The resume and close
 * buttons run the ReturnToRide and CloseRide commands.
 */
using AppKit;
using OxyPlot;
using ReactiveUI;
using System.Linq.Expressions;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class RideMinimizedViewController : ViewController<RideMinimizedView, RideMinimizedViewModel>
	{
		protected override void ViewDidLoad()
		{
			this.OneWayBind(ViewModel, vm => vm.IntervalTimeRemainingFormatted, vc => vc.View.Button.Interval.StringValue ).RegisterWith( this );
			// Binds the nested PlotViewModel.PlotModel path directly onto the button's plot model.
			this.OneWayBind( ViewModel, vm => vm.PlotViewModel.PlotModel, vc => vc.View.Button.PlotModel ).RegisterWith( this );
			this.OneWayBind( ViewModel, vm => vm.TotalTimeFormatted, vc => vc.View.Button.Time.StringValue ).RegisterWith( this );
			this.OneWayBind( ViewModel, vm => vm.WorkoutName, vc => vc.View.Button.Name.StringValue ).RegisterWith( this );

			this.BindCommand( ViewModel, vm => vm.ReturnToRide, v => v.View.Button.ResumeButton ).RegisterWith( this );
			this.BindCommand( ViewModel, vm => vm.CloseRide, v => v.View.Button.CloseButton ).RegisterWith( this );
		}
	}
}
