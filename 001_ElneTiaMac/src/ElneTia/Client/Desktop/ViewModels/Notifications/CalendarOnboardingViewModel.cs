using System;
using System.Reactive;
using ReactiveUI;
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
        }

        bool _isOnPlan;

        public bool IsOnPlan
        {
            get { return _isOnPlan; }
            set { this.RaiseAndSetIfChanged(ref _isOnPlan, value); }
        }

        public ReactiveCommand<Unit, Unit> Confirm { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });
    }
}
