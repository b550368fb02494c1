using System;
using System.IO;
using ElneTia.Interfaces;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Recovers the record of a ride the app did not finish saving: a recording left in the
    /// "Recording" folder is moved to "RecoveredRecords" to be saved with the next sync.
    /// </summary>
    public class WorkoutRecordRecoveryService
    {
        private readonly FileLogWriter _logWriter;

        public WorkoutRecordRecoveryService(IFileLogger fileLogger)
        {
            _logWriter = new FileLogWriter(fileLogger, GetType());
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
            }
        }
    }
}
