using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A calendar day with nothing on it, offering to add an event, start a plan or start a
    /// workout.
    /// </summary>
    public class DayCalendarItemViewModel : ItemViewModel<object>
    {
        public DayCalendarItemViewModel(IAccessor accessor) : base(accessor)
        {
            // A member on a plan is not offered another one; a workout can always be picked.
            var canStartPlan = Observable.Return(!accessor.Get<ICalendarOnboardingService>().IsOnPlan);
            AddEventCommand = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar());
            StartPlanCommand = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<PlansRegionViewModel>(RegionNames.Main); }, canStartPlan);
            StartWorkoutCommand = ReactiveCommand.Create(() => { Accessor.Get<IPresentationEngine>().Add<WorkoutsViewModel>(RegionNames.Main); });
        }

        public ReactiveCommand<Unit, Unit> AddEventCommand { get; }

        public ReactiveCommand<Unit, Unit> StartPlanCommand { get; }

        public ReactiveCommand<Unit, Unit> StartWorkoutCommand { get; }
    }
}
