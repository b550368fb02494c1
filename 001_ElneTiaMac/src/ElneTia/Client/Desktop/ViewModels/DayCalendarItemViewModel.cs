using System;
using System.Reactive;
using ReactiveUI;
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
            // Adding events and starting plans or workouts go through the calendar and ride
            // services, which come with their own issue.
            AddEventCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Adding calendar events needs the calendar service."));
            StartPlanCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Starting a plan needs the plan service."));
            StartWorkoutCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Starting a workout needs the ride service."));
        }

        public ReactiveCommand<Unit, Unit> AddEventCommand { get; }

        public ReactiveCommand<Unit, Unit> StartPlanCommand { get; }

        public ReactiveCommand<Unit, Unit> StartWorkoutCommand { get; }
    }
}
