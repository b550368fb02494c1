using System.Collections.Generic;
using System.Threading.Tasks;
using ElneTia.Client.Domain;
using ElneTia.Model.V3;

namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutRecordService
    {
        /// <summary>
        /// Keeps the ride locally, waiting for upload, and tells the workout-completing listeners.
        /// </summary>
        Task SaveAsync(WorkoutRecord record, IList<WorkoutRecordPointModel> points);

        /// <summary>
        /// Sends the ride with its samples and takes the server's summary.
        /// </summary>
        Task UploadAsync(WorkoutRecord record);
    }
}
