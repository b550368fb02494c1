using System;
using System.IO;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Listeners
{
    /// <summary>
    /// Sends the program's log file (the one FileLogger writes) to the server after each saved ride; a failed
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
            var path = Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "Logs", "ElneTia.log");
            if (!File.Exists(path))
                return;
            try
            {
                await _accessor.Get<ApplicationLogs>().UploadAsync(File.ReadAllText(path));
            }
            catch (Exception e)
            {
                _accessor.Get<IFileLogger>().WriteLine("Log upload failed: " + e.Message, nameof(UploadLogsOnWorkoutCompletingListener));
            }
        }
    }
}
