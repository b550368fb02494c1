using System.Threading.Tasks;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Listeners
{
    /// <summary>
    /// A saved ride goes to the server with the next sync, which starts as soon as it is saved.
    /// </summary>
    public class SyncRideLifecycleListener : IRideServiceListener, IWorkoutCompletingListener
    {
        readonly IAccessor _accessor;

        public SyncRideLifecycleListener(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public void Initialize(IRideService rideService)
        {
        }

        public Task OnWorkoutCompletingAsync(WorkoutRecord record) => _accessor.Get<ISynchronizationService>().SynchronizeAsync();
    }
}
