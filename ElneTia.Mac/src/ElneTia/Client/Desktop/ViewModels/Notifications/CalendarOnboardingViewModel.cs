using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels.Notifications
{
    /// <summary>
    /// Introduces the calendar, told whether the member is on a plan.
    /// </summary>
    public class CalendarOnboardingViewModel : ViewModel
    {
        public CalendarOnboardingViewModel(IAccessor accessor) : base(accessor)
        {
            // Both the plan and the workouts message send the member to the online calendar.
            Confirm = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenCalendar());
        }

        bool _isOnPlan;

        public bool IsOnPlan
        {
            get { return _isOnPlan; }
            set { this.RaiseAndSetIfChanged(ref _isOnPlan, value); }
        }

        public ReactiveCommand<Unit, Unit> Confirm { get; }
    }
}
