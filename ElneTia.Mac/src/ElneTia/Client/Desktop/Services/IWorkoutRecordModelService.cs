using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.Services
{
    public interface IWorkoutRecordModelService
    {
        /// <summary>
        /// Stores the record's notes on the server, then with the local record.
        /// </summary>
        Task SaveNotesAsync(WorkoutRecordModel record);

        /// <summary>
        /// Uploads the ride again; the server replaces its copy.
        /// </summary>
        Task ResyncAsync(WorkoutRecordModel record);

        /// <summary>
        /// Deletes the ride on the server, then here.
        /// </summary>
        Task DeleteAsync(WorkoutRecordModel record);

        /// <summary>
        /// Sets the outdoor ride's OutsideImage to its map picture, fetched first when it is not kept yet.
        /// </summary>
        void RequestOutsideImage(WorkoutRecordModel record);
    }
}
