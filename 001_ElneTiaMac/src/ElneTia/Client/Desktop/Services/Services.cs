using ElneTia.Client.Desktop.Interfaces;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    public class DesktopCalendarOnboardingService : ICalendarOnboardingService { }
    public class DesktopCalendarOnboardingPopupService : ICalendarOnboardingPopupService { }
    public class DesktopFtpRecommendationService : IFtpRecommendationService { }
    public interface IMemberModelService { }
    public class MemberModelService : IMemberModelService { }
    public interface IMemberWorkoutModelService { }
    public class MemberMemberWorkoutModelService : IMemberWorkoutModelService { }
    public interface IWorkoutRecordModelService { }
    public class WorkoutRecordModelService : IWorkoutRecordModelService { }
    public interface IAppUpdateService { }
}
