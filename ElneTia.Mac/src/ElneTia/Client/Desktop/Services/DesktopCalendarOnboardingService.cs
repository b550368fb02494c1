using System;
using System.Linq;
using Foundation;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Remembers in the user defaults that the introduction was shown. The member counts as on a plan
    /// while workouts are scheduled on the calendar from today on.
    /// </summary>
    public class DesktopCalendarOnboardingService : ICalendarOnboardingService
    {
        public const string ShownKey = "CalendarOnboardingShown";

        readonly IMemberService _memberService;
        readonly ICanQueryByLinq<PlannedActivity> _plannedActivities;

        public DesktopCalendarOnboardingService(IMemberService memberService, ICanQueryByLinq<PlannedActivity> plannedActivities)
        {
            _memberService = memberService;
            _plannedActivities = plannedActivities;
        }

        public bool HasShownOnboarding => NSUserDefaults.StandardUserDefaults.BoolForKey(ShownKey);

        public void SetOnboardingShown() => NSUserDefaults.StandardUserDefaults.SetBool(true, ShownKey);

        public bool IsOnPlan
        {
            get
            {
                var memberId = _memberService.CurrentMember?.Id ?? 0;
                return _plannedActivities.Query().Where(x => x.MemberId == memberId).ToList().Any(x => x.WorkoutId != null && x.Date >= DateTime.Today);
            }
        }
    }
}
