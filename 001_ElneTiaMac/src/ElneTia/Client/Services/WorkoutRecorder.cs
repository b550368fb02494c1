using System.Collections.Generic;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Model.V3;

namespace ElneTia.Client.Services
{
    public class WorkoutRecorder : IWorkoutRecorder
    {
        public WorkoutRecorder(WorkoutRecord record)
        {
            Record = record;
        }

        public WorkoutRecord Record { get; }

        public IList<WorkoutRecordPointModel> Points { get; } = new List<WorkoutRecordPointModel>();

        public void Add(WorkoutRecordPointModel point) => Points.Add(point);

        public void RewindTo(int second)
        {
            for (var i = Points.Count - 1; i >= 0 && Points[i].T >= second; i--)
                Points.RemoveAt(i);
        }
    }
}
