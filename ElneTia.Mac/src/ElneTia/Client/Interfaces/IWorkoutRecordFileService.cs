using System.Collections.Generic;
using ElneTia.Model.V3;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The ride files kept beside the database.
    /// </summary>
    public interface IWorkoutRecordFileService
    {
        void Write(string recordId, IList<WorkoutRecordPointModel> points);

        /// <summary>
        /// Null when the ride has no file here.
        /// </summary>
        IList<WorkoutRecordPointModel> Read(string recordId);
    }
}
