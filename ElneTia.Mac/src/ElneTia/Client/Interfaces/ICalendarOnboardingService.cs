namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// What the calendar's introduction depends on: whether it has been shown, and whether the member is on a plan.
    /// </summary>
    public interface ICalendarOnboardingService
    {
        bool HasShownOnboarding { get; }

        void SetOnboardingShown();

        bool IsOnPlan { get; }
    }
}
