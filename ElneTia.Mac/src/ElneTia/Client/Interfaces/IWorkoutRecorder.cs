using System.Collections.Generic;
using ElneTia.Client.Domain;
using ElneTia.Model.V3;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Keeps a ride's samples, one a second, as it is ridden.
    /// </summary>
    public interface IWorkoutRecorder
    {
        WorkoutRecord Record { get; }

        IList<WorkoutRecordPointModel> Points { get; }

        void Add(WorkoutRecordPointModel point);

        /// <summary>
        /// Drops the samples from that second on.
        /// </summary>
        void RewindTo(int second);

        /// <summary>
        /// Drops what is kept of the ride while it is ridden, once it is saved or discarded.
        /// </summary>
        void Remove();
    }
}
