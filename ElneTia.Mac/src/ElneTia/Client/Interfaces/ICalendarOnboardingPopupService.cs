namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Shows the calendar's introduction on the first visit.
    /// </summary>
    public interface ICalendarOnboardingPopupService
    {
        void ShowIfNeeded();
    }
}
