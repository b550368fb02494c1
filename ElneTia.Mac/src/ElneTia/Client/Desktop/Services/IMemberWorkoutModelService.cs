using System;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Stores the member's mark on a workout (the favourite) on the server and in the local database.
    /// </summary>
    public interface IMemberWorkoutModelService
    {
        Task SaveAsync(WorkoutModel workout);

        /// <summary>
        /// Each workout once it is saved.
        /// </summary>
        IObservable<WorkoutModel> Saved { get; }
    }
}
