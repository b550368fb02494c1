/*
 * Runs each test in its own RideHost and checks what loading a second workout does. With a ride
 * under way, the detail panel's Load raises a RideInProgress card in the Notification region. Its
 * Resume keeps the current ride, and its Start New saves that ride and opens the other one. A ride
 * that was never started is replaced without a card.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Records;
using ElneTia.Mac.Tests.Ride;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.RideCards
{
    /// <summary>
    /// Job 5: loading another workout while Eclipse is ridden asks first; Resume shows Eclipse, Start New saves
    /// it and opens the other. In the sign-in tests' collection: the simulated rider is shared.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class RideInProgressFlowTests
    {
        [Fact]
        public async Task Loading_another_workout_asks_and_resume_keeps_the_ride_and_start_new_saves_it_and_opens_the_other()
        {
            using var host = await RideHost.Start();
            var eclipse = host.Load("Eclipse");
            eclipse.PlayPause.Execute(true).Subscribe();
            // The ride plays for 43 seconds; the saved record's 40-second duration checked at the
            // end shows the first 3 are not counted.
            host.Wait(3 + 40);
            var other = host.Get<ICanQueryByLinq<Workout>>().Query().ToList().Single(x => x.Name == "Recovery Spin");
            var detail = host.Get<WorkoutViewModel>();
            detail.Model = new WorkoutModel { Id = other.Id, Name = other.Name, Duration = other.Duration };
            // Each call runs Load again and takes the newest card, since an earlier one can still
            // be in the region.
            RideInProgressViewModel Ask()
            {
                detail.Load.Execute().Subscribe();
                return host.Shown(RegionNames.Notification).OfType<RideInProgressViewModel>().Last();
            }

            // Resume must leave the cache, the ride view and the running player exactly as they
            // were.
            Ask().Resume.Execute().Subscribe();
            Assert.Same(eclipse.Model, host.Get<RideModelCache>().Current);
            Assert.Same(eclipse, host.Shown(RegionNames.Ride).Single());
            Assert.True(eclipse.Model.Player.IsRunning);

            Ask().StartNew.Execute().Subscribe();
            // Once saved, the new ride opens on the main thread.
            await RecordHost.Until(() => host.Wait(1).Shown(RegionNames.Ride).OfType<RideViewModel>().Any(x => x.Model.Player.Workout.Id == other.Id));
            var ride = host.Shown(RegionNames.Ride).OfType<RideViewModel>().Single();
            Assert.Equal("Recovery Spin", ride.WorkoutName);
            Assert.Equal(other.Id, host.Get<RideModelCache>().Current.Player.Workout.Id);
            Assert.Equal(TimeSpan.Zero, ride.TotalTime);
            // The saved record is found by workout id and by a UTC start time on today's date.
            var saved = host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Single(x => x.WorkoutId == 4 && x.Started.Date == DateTime.UtcNow.Date);
            Assert.Equal(40, (int) saved.Duration.TotalSeconds);
        }

        [Fact]
        public async Task A_ride_not_yet_started_gives_way_without_asking()
        {
            using var host = await RideHost.Start();
            var eclipse = host.Load("Eclipse").Model;
            var other = host.Load("Recovery Spin");

            // No card is raised, and the cache moves to the new ride's model.
            Assert.Empty(host.Shown(RegionNames.Notification).OfType<RideInProgressViewModel>());
            Assert.Equal("Recovery Spin", other.WorkoutName);
            Assert.Same(other.Model, host.Get<RideModelCache>().Current);
            Assert.NotSame(eclipse, other.Model);
        }
    }
}
