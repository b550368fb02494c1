using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Listeners
{
    public class MemberRecommendationsWorkoutCompletingListener : IWorkoutCompletingListener { }
    public class UploadLogsOnWorkoutCompletingListener : IWorkoutCompletingListener { }
}
