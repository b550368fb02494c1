/*
 * Runs ramp-test and FTP cases through RideHost. A workout is loaded by name,
 * PlayPause.Execute(true) starts or pauses it, and host.Wait moves the ride on by seconds; waits
 * after a start add 3 s that the ride does not count, as the record size below shows. Cards are
 * read from the ride-notification region. After the end card's Save, RecordHost.Until waits for
 * RideModelCache.Current to clear before the FTP card and the stored records are checked.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Records;
using ElneTia.Mac.Tests.Ride;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.RideRamp
{
    /// <summary>
    /// The ramp test (FTP 250; warm-up 300 s, then one-minute steps from 40 % up by 6 %, then a 300 s cooldown
    /// at 35 %) and the FTP after another ride, on the stand-in trainer, as the ride screen joins them.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class RampTests
    {
        [Fact]
        public async Task TheRampTestWelcomesRidesUntilPausedThenFinishTestOffersTheFtpAndTheCooldownFollows()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Ramp Test");
            Assert.True(ride.IsRampTest && ride.IsRampTestWelcomeOverlayVisible && ride.IsRampTestOverlayVisible);

            ride.PlayPause.Execute(true).Subscribe();
            // After the 300 s warm-up and eight one-minute steps the ramp overlay is expected to
            // be gone; pausing then brings up the complete overlay.
            host.Wait(3 + 300 + 8 * 60);
            Assert.False(ride.IsRampTestOverlayVisible);
            ride.PlayPause.Execute(true).Subscribe();
            Assert.True(ride.IsRampTestCompleteOverlayVisible);

            ride.FinishRampTest.Execute().Subscribe();
            var card = host.Shown(RegionNames.RideNotification).OfType<FtpRecommendationViewModel>().Single();
            Assert.Equal("154", card.NewFtp);
            Assert.True(ride.IsRampTestMainEffortFinished && ride.IsRampTestCooldownOverlayVisible);
            Assert.False(ride.IsRampTestCompleteOverlayVisible);
            // The cooldown runs 300 s at 35 % of the 250 W FTP: 250 × 0.35 = 87.5, shown as 88.
            Assert.Equal(("5:00", "88"), (ride.IntervalTimeRemainingFormatted, ride.CurrentTargetPowerFormatted));

            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 10);
            Assert.True(ride.IsInRampTestCooldown);
            Assert.False(ride.IsRampTestOverlayVisible);
            // Ten seconds into the 300 s cooldown leaves 290 s, shown as 4:50.
            Assert.Equal("4:50", ride.IntervalTimeRemainingFormatted);
            // The rest of the cooldown plus 2 s, so the workout has ended and its end card is up.
            host.Wait(290 + 2);
            host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Single().Save.Execute().Subscribe();
            await RecordHost.Until(() => host.Get<Client.Desktop.Repositories.RideModelCache>().Current == null);
            host.Wait(1);
            Assert.Single(host.Shown(RegionNames.RideNotification).OfType<FtpRecommendationViewModel>());
            // One data point per counted second: 300 warm-up + 480 in steps + 300 cooldown = 1080,
            // with none for the 3 s lead-ins.
            Assert.Contains(host.Calendar.Server.Store.WorkoutRecords, x => x.WorkoutId == 9 && x.Data.Count == 300 + 8 * 60 + 300);
        }

        [Fact]
        public async Task WhenPowerAndCadenceStopDuringTheRampTestTheRideStopsAndAsksToCompleteTheTest()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Ramp Test");
            ride.PlayPause.Execute(true).Subscribe();
            // 400 counted seconds is 100 s into the steps. Removing the named trainer cuts power
            // and cadence, and 5 s later the ride is expected to have stopped.
            host.Wait(3 + 400);
            host.Get<IDeviceController>().Forget(host.Get<DevicesModel>().Devices.Single(d => d.Device?.Hardware.Name == "Smart Trainer 1502").Device);
            host.Wait(5);
            Assert.Equal(PlayerState.Stopped, ride.State);
            Assert.True(ride.IsRampTestCompleteOverlayVisible);
        }

        [Fact]
        public async Task ARideAboveTheFtpOffersTheNewFtpOnceSaved()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            // At 200 % intensity for 1500 counted seconds, the saved ride is expected to raise the
            // FTP above the current 250.
            ride.Intensity = 200;
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 1500);
            ride.EndWorkout.Execute().Subscribe();
            host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Single().Save.Execute().Subscribe();
            await RecordHost.Until(() => host.Get<Client.Desktop.Repositories.RideModelCache>().Current == null);
            host.Wait(1);

            var card = host.Shown(RegionNames.RideNotification).OfType<FtpRecommendationViewModel>().Single();
            // The card offers 323 over 250 and, unlike the ramp test's invalid card, has no
            // discard button.
            Assert.Equal((250, "323", false), (card.CurrentFtp, card.NewFtp, card.ShowDiscardButton));
        }

        [Fact]
        public async Task ARampTestFinishedWithinItsFirstMinuteShowsTheInvalidCardWhoseDiscardDropsTheRide()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Ramp Test");
            ride.PlayPause.Execute(true).Subscribe();
            // 40 counted seconds is still inside the test's first minute, so finishing gives the
            // invalid card and no recommendation.
            host.Wait(3 + 40);
            ride.PlayPause.Execute(true).Subscribe();
            ride.FinishRampTest.Execute().Subscribe();

            var card = host.Shown(RegionNames.RideNotification).OfType<FtpIsInvalidViewModel>().Single();
            Assert.Empty(host.Shown(RegionNames.RideNotification).OfType<FtpRecommendationViewModel>());
            // Discarding clears the cached ride and leaves no record for the workout in the local
            // store.
            await card.Discard.Execute();
            Assert.Null(host.Get<Client.Desktop.Repositories.RideModelCache>().Current);
            Assert.DoesNotContain(host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList(), x => x.WorkoutId == 9);
        }
    }
}
