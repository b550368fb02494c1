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
    }
}
