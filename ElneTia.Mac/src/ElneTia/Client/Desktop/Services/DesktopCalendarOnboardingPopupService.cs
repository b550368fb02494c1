using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Shows the calendar's introduction in the notification region once; it counts as shown from then on,
    /// whether it is confirmed or closed.
    /// </summary>
    public class DesktopCalendarOnboardingPopupService : ICalendarOnboardingPopupService
    {
        readonly IAccessor _accessor;
        readonly ICalendarOnboardingService _onboardingService;

        public DesktopCalendarOnboardingPopupService(IAccessor accessor, ICalendarOnboardingService onboardingService)
        {
            _accessor = accessor;
            _onboardingService = onboardingService;
        }

        public void ShowIfNeeded()
        {
            if (_onboardingService.HasShownOnboarding)
                return;
            _onboardingService.SetOnboardingShown();
            var viewModel = _accessor.Get<CalendarOnboardingViewModel>();
            viewModel.IsOnPlan = _onboardingService.IsOnPlan;
            _accessor.Get<IPresentationEngine>().Show(RegionNames.Notification, viewModel);
        }
    }
}
