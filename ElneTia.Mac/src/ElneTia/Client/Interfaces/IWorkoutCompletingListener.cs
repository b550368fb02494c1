using System.Threading.Tasks;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutCompletingListener
    {
        /// <summary>
        /// After a ride is saved as a workout record.
        /// </summary>
        Task OnWorkoutCompletingAsync(WorkoutRecord record) => Task.CompletedTask;
    }
}
