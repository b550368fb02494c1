/*
 * Fills the plan detail screen. Header text and weekly stats are one-way bound from PlanViewModel,
 * some through string converters. The phase bar follows PlanPhaseHeaderViewModel.Model, and the
 * start button runs AddToCalendarCommand. The calendar of weeks is built when the view is shown
 * and cleared when it hides. Each week's workouts call back into NavigateToWorkout, which finds
 * the workout by id in the workout model cache before navigating.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
	public class PlanViewController : ViewController<PlanView, PlanViewModel>
	{
		protected override void ViewDidLoad()
		{
			base.ViewDidLoad();

			this.OneWayBind(ViewModel, vm => vm.AbbreviatedName, vc => vc.View.Header.PlanName.StringValue).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.ShortName, vc => vc.View.Header.PlanVolume.StringValue).RegisterWith(this);

			// F0 rounds to a whole number, so 412.6 TSS per week shows as "413".
			var tssConverter = new DelegateBindingTypeConverter<double, string>(x => x.ToString("F0"));
			// Weekly time is shown in hours from TotalHours with format F1. For example, 90
			// minutes gives 1.5.
			var timeConverter = new DelegateBindingTypeConverter<TimeSpan, string>(x => x.TotalHours.ToTrimmedString("F1"));
			var workoutsPerWeekConverter = new DelegateBindingTypeConverter<double, string>(x => x.ToTrimmedString("F1"));

			// Duration needs no converter here and goes straight to Weeks.Value.
			this.OneWayBind(ViewModel, vm => vm.Duration, vc => vc.View.Header.Stats.Weeks.Value).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.TssPerWeek, vc => vc.View.Header.Stats.Tss.Value, null, tssConverter).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.TimePerWeek, vc => vc.View.Header.Stats.Hours.Value, null, timeConverter).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.WorkoutsPerWeek, vc => vc.View.Header.Stats.Rides.Value, null, workoutsPerWeekConverter).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.Description, vc => vc.View.Content.Description).RegisterWith(this);
            
            // The title adds " PHASE" to the upper-case phase name, so "BASE" becomes "BASE
            // PHASE".
            this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.PhaseDisplayNameUpper,
                      vc => vc.View.Header.Bar.Title, null,
                      new DelegateBindingTypeConverter<string, string>(x => $"{x} PHASE")).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.RiderTypeDisplayNameUpper,
                      vc => vc.View.Header.Bar.RiderType).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.Specialty,
			          vc => vc.View.Header.Bar.SpecialtyType).RegisterWith(this);

            // Each phase flag is bound to its own property on the bar.
            this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.IsBase,
			          vc => vc.View.Header.Bar.IsBase).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.IsBuild,
			          vc => vc.View.Header.Bar.IsBuild).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.IsSpecialty,
			          vc => vc.View.Header.Bar.IsSpecialty).RegisterWith(this);
			this.OneWayBind(ViewModel, vm => vm.PlanPhaseHeaderViewModel.Model.IsArchive,
			          vc => vc.View.Header.Bar.IsArchive).RegisterWith(this);

			// ObserveOn moves the handling to the main thread, because LoadWeeks and ClearWeeks
			// change AppKit views. A true value builds the weeks and false tears them down.
			this.WhenAnyObservable(vc => vc.View.Shown).ObserveOn(RxApp.MainThreadScheduler)
				.Subscribe(shown => {
					if (shown)
						LoadWeeks();
					else
						ClearWeeks();
				}).RegisterWith(this);

			this.BindCommand(ViewModel, vm => vm.AddToCalendarCommand, vc => vc.View.Header.StartButton).RegisterWith(this);
		}

		private void ClearWeeks()
		{
			// Scrolls back to the top, so a view shown again opens at its first week.
			View.Content.ScrollToTop();
			View.Content.Calendar.ClearWeeks();
		}

		private void LoadWeeks()
		{
			// Clearing first keeps a repeated show from stacking a second set of weeks on the
			// first.
			ClearWeeks();

			// Weeks are sorted by SortOrder and wrapped as calendar models. A null ViewModel or
			// Weeks leaves weeks null, and an empty list adds nothing.
			var weeks = ViewModel?.Weeks?.OrderBy(x => x.SortOrder).Select(x => new PlanCalendarWeekModel(x.Model) { OnWorkoutActivated = NavigateToWorkout }).ToArray();
			if (weeks?.Any() == true)
			{
				View.Content.Calendar.AddWeeks(weeks);
			}
		}

		private void NavigateToWorkout(int workoutId)
		{
			// An id that is not in the cached workout models is ignored, and no navigation
			// happens.
			var workout = ViewModel.Accessor.Get<Client.Interfaces.IModelCache<Client.Desktop.Models.WorkoutModel>>().Data.FirstOrDefault(m => m.Id == workoutId);
			if (workout != null)
			{
				ViewModel.Navigation.NavigateToWorkoutAsync(ViewModel, workout);
			}
		}
	}
}
