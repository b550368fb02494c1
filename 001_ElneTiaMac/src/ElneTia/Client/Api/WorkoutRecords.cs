using System;
using System.Threading.Tasks;
using ElneTia.Model.V3;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// The member's rides.
    /// </summary>
    public class WorkoutRecords
    {
        private readonly ApiClientContext _context;

        public WorkoutRecords(ApiClientContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <summary>
        /// Uploads the ride with its data: POST workout-records; the same id again replaces it.
        /// </summary>
        public Task<WorkoutRecordModel> UploadAsync(WorkoutRecordModel record)
        {
            return _context.PostAsync<WorkoutRecordModel, WorkoutRecordModel>("workout-records", record);
        }

        /// <summary>
        /// DELETE workout-records/{id}.
        /// </summary>
        public Task DeleteAsync(string id)
        {
            return _context.DeleteAsync("workout-records/" + id);
        }
    }
}
