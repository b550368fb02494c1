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
        /// The public link of an outdoor ride's map picture: workout-records/{id}/map.png on the API's address.
        /// </summary>
        public string MapImageUrl(string id)
        {
            return new Uri(new Uri(_context.HttpClient.BaseUrl), ApiClientContext.Root + "workout-records/" + id + "/map.png").ToString();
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
