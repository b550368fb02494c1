using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Listeners
{
    public class RideServiceSoundListener : IRideServiceListener { }
    public class SyncRideLifecycleListener : IRideServiceListener, IWorkoutCompletingListener { }
    public class MemberRecommendationsWorkoutCompletingListener : IWorkoutCompletingListener { }
    public class UploadLogsOnWorkoutCompletingListener : IWorkoutCompletingListener { }
}
