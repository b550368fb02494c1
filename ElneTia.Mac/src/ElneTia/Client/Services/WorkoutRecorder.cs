using System.Collections.Generic;
using System.IO;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Model.V3;
using ElneTia.NonPortable.Extensions;
using Newtonsoft.Json;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// While the ride is ridden, the recorder (its record and samples, as JSON) is kept in the "Recording"
    /// folder, where the next start recovers a ride the app did not finish (WorkoutRecordRecoveryService).
    /// </summary>
    public class WorkoutRecorder : IWorkoutRecorder
    {
        public WorkoutRecorder(WorkoutRecord record)
        {
            Record = record;
        }

        public WorkoutRecord Record { get; }

        public IList<WorkoutRecordPointModel> Points { get; } = new List<WorkoutRecordPointModel>();

        public void Add(WorkoutRecordPointModel point)
        {
            Points.Add(point);
            Keep();
        }

        public void RewindTo(int second)
        {
            for (var i = Points.Count - 1; i >= 0 && Points[i].T >= second; i--)
                Points.RemoveAt(i);
            Keep();
        }

        /// <summary>
        /// A ride never started has nothing kept.
        /// </summary>
        public void Remove()
        {
            if (File.Exists(FileName))
                File.Delete(FileName);
        }

        string FileName => Path.Combine("Recording".ToDirectoryInfo().FullName, Record.Id + ".json");

        void Keep()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            File.WriteAllText(FileName, JsonConvert.SerializeObject(this));
        }
    }
}
