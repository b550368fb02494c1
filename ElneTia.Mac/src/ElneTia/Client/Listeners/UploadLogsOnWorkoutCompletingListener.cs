using System;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Interfaces;

namespace ElneTia.Client.Listeners
{
    /// <summary>
    /// Sends the program's log (what FileLogger has written) to the server after each saved ride; a failed
    /// upload is logged and the ride's other listeners still run.
    /// </summary>
    public class UploadLogsOnWorkoutCompletingListener : IWorkoutCompletingListener
    {
        readonly IAccessor _accessor;

        public UploadLogsOnWorkoutCompletingListener(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public async Task OnWorkoutCompletingAsync(WorkoutRecord record)
        {
            var log = (_accessor.Get<IFileLogger>() as FileLogger)?.ReadAll();
            if (log == null)
                return;
            try
            {
                await _accessor.Get<ApplicationLogs>().UploadAsync(log);
            }
            catch (Exception e)
            {
                _accessor.Get<IFileLogger>().WriteLine("Log upload failed: " + e.Message, nameof(UploadLogsOnWorkoutCompletingListener));
            }
        }
    }
}
