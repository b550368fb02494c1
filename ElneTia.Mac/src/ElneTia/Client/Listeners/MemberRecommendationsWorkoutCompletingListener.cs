/*
 * After each saved ride, offers an FTP recommendation based on the ride's power, unless the ride's
 * workout is a ramp test. The samples come from the ride's stored file and go to the
 * recommendation service on the main thread, so the listener returns before anything is shown.
 */
using System.Linq;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Listeners
{
    /// <summary>
    /// After a ride other than a ramp test (whose FTP comes at Finish Test), the FTP its power recommends.
    /// </summary>
    public class MemberRecommendationsWorkoutCompletingListener : IWorkoutCompletingListener
    {
        readonly IAccessor _accessor;

        public MemberRecommendationsWorkoutCompletingListener(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public Task OnWorkoutCompletingAsync(WorkoutRecord record)
        {
            // A stored workout whose id matches the ride's workout id and has IsRampTest set ends
            // the listener here; a ride with no matching workout still gets a recommendation.
            if (_accessor.Get<ICanQueryByLinq<Workout>>().Query().ToList().Any(x => x.Id == record.WorkoutId && x.IsRampTest))
                return Task.CompletedTask;
            // ToList fixes the samples before scheduling, so the main-thread action uses a list
            // already read and does not read the file itself.
            var samples = _accessor.Get<IWorkoutRecordFileService>().Read(record.Id).Select(p => (int) p.Power).ToList();
            _accessor.Get<ISchedulerProvider>().MainThread.Schedule(() => _accessor.Get<IFtpRecommendationService>().PresentAfterRide(samples, false, null));
            return Task.CompletedTask;
        }
    }
}
