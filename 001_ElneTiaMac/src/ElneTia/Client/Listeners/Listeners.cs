using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Listeners
{
    public class UploadLogsOnWorkoutCompletingListener : IWorkoutCompletingListener { }
}
