/*
 * Lets the user choose a plan phase: the base, build and specialty controls each run the matching
 * navigate command on the view model. Each time the view is about to appear, all three controls
 * are reset to the Normal state.
 */
using System.Linq.Expressions;
using AppKit;
using Foundation;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class PlanPhasesViewController : ViewController<PlanPhasesView, PlanPhasesViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.BindCommand( ViewModel, v => v.NavigateToBasePhase, v => v.View.Phases.BasePhase ).RegisterWith( this );
			this.BindCommand( ViewModel, v => v.NavigateToBuildPhase, v => v.View.Phases.BuildPhase ).RegisterWith( this );
			this.BindCommand( ViewModel, v => v.NavigateToSpecialtyPhase, v => v.View.Phases.SpecialtyPhase ).RegisterWith( this );
		}

		public override void WillAppear()
		{
			base.WillAppear();
			// A control does not carry a state from an earlier showing into this one.
			View.Phases.BasePhase.ControlState = View.Phases.BuildPhase.ControlState = View.Phases.SpecialtyPhase.ControlState = Controls.Common.ControlState.Normal;
		}
	}
}
