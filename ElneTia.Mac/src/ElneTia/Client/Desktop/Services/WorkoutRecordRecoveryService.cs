using System;
using System.IO;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.NonPortable.Extensions;
using Newtonsoft.Json;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Recovers the record of a ride the app did not finish saving: a recording left in the
    /// "Recording" folder (a WorkoutRecorder's) is moved to "RecoveredRecords" and saved from there as a
    /// finished ride is, before the calendar reads the rides; the save starts the sync that uploads it.
    /// </summary>
    public class WorkoutRecordRecoveryService
    {
        private readonly FileLogWriter _logWriter;
        private readonly IAccessor _accessor;

        public WorkoutRecordRecoveryService(IFileLogger fileLogger, IAccessor accessor)
        {
            _logWriter = new FileLogWriter(fileLogger, GetType());
            _accessor = accessor;
        }

        public void Initialize()
        {
            var recording = "Recording".ToDirectoryInfo();
            if (!recording.Exists || recording.GetFiles().Length == 0)
            {
                _logWriter.WriteLine("No unfinished ride to recover");
                return;
            }

            var recovered = "RecoveredRecords".ToDirectoryInfo();
            recovered.Create();
            foreach (var file in recording.GetFiles())
            {
                _logWriter.WriteLine($"Recovering {file.Name}");
                file.MoveTo(Path.Combine(recovered.FullName, file.Name), true);
                var recorder = JsonConvert.DeserializeObject<WorkoutRecorder>(File.ReadAllText(file.FullName));
                recorder.Record.Duration = TimeSpan.FromSeconds(recorder.Points.Count);
                _accessor.Get<IWorkoutRecordService>().SaveAsync(recorder.Record, recorder.Points).DoNotAwait();
                file.Delete();
            }
        }
    }
}
