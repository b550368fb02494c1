/*
 * Rides one workout on the simulated trainer and strap, advancing virtual time with RideHost.Wait.
 * It reads the ride view model, the simulated rider, the played sounds, the notification cards and
 * the records saved locally and on the server. Pressing play starts a three-second countdown,
 * which is why the waits are written as 3 plus the seconds to ride. Warm-up targets come from
 * WarmUpTarget; from second 300 the target is a flat 68 % of FTP.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Simulated;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Records;
using ElneTia.Mac.Tests.SignIn;
using ElneTia.Shared.Services.Interfaces.Enums;
using Xunit;

namespace ElneTia.Mac.Tests.Ride
{
    /// <summary>
    /// Riding Eclipse (FTP 250; warm-up 300 s from 45 % to 65 %, then 1200 s at 68 %) on the stand-in trainer
    /// and strap. In the sign-in tests' collection: the simulated rider is shared.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class RideTests
    {
        /// <summary>
        /// A linear ramp from 45 % to 65 % of FTP 250 over 300 s. At second 60 the fraction is 0.45
        /// + 0.2·60/300 = 0.49, which is 122.5 W before rounding.
        /// </summary>
        static int WarmUpTarget(int second) => (int) Math.Round((0.45 + 0.2 * second / 300) * 250);

        [Fact]
        public async Task LoadOpensTheRideAndStartWorkoutStartsTheClockWithTheTrainerFollowingTheTarget()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            Assert.Equal("Eclipse", ride.WorkoutName);
            Assert.NotEmpty(ride.PlotViewModel.PlotModel.Series);
            Assert.Equal(PlayerState.Waiting, ride.State);
            host.Wait(5);
            // No time is counted while the ride waits for play.
            Assert.Equal(TimeSpan.Zero, ride.TotalTime);

            ride.PlayPause.Execute(true).Subscribe();
            // Play leaves the state at Waiting until the countdown ends three seconds later.
            Assert.Equal(PlayerState.Waiting, ride.State);
            host.Wait(3);
            Assert.Equal(PlayerState.Playing, ride.State);
            host.Wait(60);
            Assert.Equal("01:00", ride.TotalTimeFormatted);
            Assert.Equal(WarmUpTarget(60).ToString(), ride.CurrentTargetPowerFormatted);
            // The trainer is driven in training mode at the same rounded target that the view
            // shows.
            Assert.Equal((TrainerMode.Training, WarmUpTarget(60)), (SimulatedRider.Mode, SimulatedRider.Load));

            var detail = host.Get<WorkoutViewModel>();
            detail.Model = new WorkoutModel { Id = 4, Name = "Eclipse" };
            // The detail panel recognises the workout in progress by its id, and loading it again
            // brings back the same ride rather than a second one.
            Assert.True(detail.IsInProgress);
            detail.Load.Execute().Subscribe();
            Assert.Same(ride, host.Shown(RegionNames.Ride).Single());
        }

        [Fact]
        public async Task TheNumbersTextsAndSoundsFollowTheRide()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 12);
            // Twelve seconds into the 300 s warm-up leaves 288 s, shown as 4:48.
            Assert.Equal("4:48", ride.IntervalTimeRemainingFormatted);
            Assert.Equal("90", ride.CurrentCadenceFormatted);
            Assert.True(int.Parse(ride.CurrentHeartRateFormatted) > 60);
            // The rider's power must be within 5 W of the target.
            Assert.Equal(int.Parse(ride.CurrentTargetPowerFormatted), int.Parse(ride.CurrentPowerFormatted), 5.0);
            Assert.InRange(ride.PowerViewModel.CurrentPercentage, 0.5, 0.8);
            Assert.Equal("Welcome to Eclipse. Settle into an easy spin.", ride.TextViewModel.Text);
            // The first workout text plays exactly one text sound.
            Assert.Equal(new[] { Sound.WorkoutText }, host.Sounds);

            host.Wait(300 - 12);
            Assert.Equal("20:00", ride.IntervalTimeRemainingFormatted);
            // After the warm-up, the 1200 s interval starts at 0.68 × 250 = 170 W. Entering it
            // adds an up sound, and its text adds another text sound.
            Assert.Equal("170", ride.CurrentTargetPowerFormatted);
            Assert.Equal("Steady endurance now: smooth strokes around 90 rpm.", ride.TextViewModel.Text);
            Assert.Equal(new[] { Sound.WorkoutText, Sound.Up, Sound.WorkoutText }, host.Sounds);
            Assert.Equal(300, ride.LastIntervalSummaryViewModel.Data.Duration.TotalSeconds);
        }

        [Fact]
        public async Task PedallingStartsTheRidePauseStopsTheClockAndPlayGoesOn()
        {
            using var host = await RideHost.Start(pedalToResume: true);
            var ride = host.Load("Eclipse");
            Assert.True(ride.CanPedalToPlay);
            host.Wait(1);
            Assert.Equal(PlayerState.Waiting, ride.State);
            // With pedal to resume on, the ride starts by itself once the rider pedals, with no
            // play press.
            host.Wait(3 + 20);
            Assert.Equal(PlayerState.Playing, ride.State);

            ride.PlayPause.Execute(true).Subscribe();
            var paused = ride.TotalTime;
            host.Wait(30);
            // Pause sets the state to Stopped and freezes TotalTime through the whole 30 s.
            Assert.Equal((PlayerState.Stopped, paused), (ride.State, ride.TotalTime));

            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 10);
            // Resuming counts down three seconds again, so 13 s of virtual time add exactly 10 s.
            Assert.Equal((PlayerState.Playing, paused.Add(TimeSpan.FromSeconds(10))), (ride.State, ride.TotalTime));
        }

        [Fact]
        public async Task StartWorkoutDuringThePedalCountdownLetsTheRideStart()
        {
            using var host = await RideHost.Start(pedalToResume: true);
            var ride = host.Load("Eclipse");
            host.Wait(2);
            Assert.True(ride.IsCountingDown);
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(15);
            // Fifteen seconds after the press give 14 s of ride time rather than 12, so the press
            // does not begin a fresh three-second countdown.
            Assert.Equal((PlayerState.Playing, "00:14"), (ride.State, ride.TotalTimeFormatted));
        }

        [Fact]
        public async Task EndWorkoutCancelReturnsToTheRideAndSaveKeepsItLocallyAndOnTheServer()
        {
            using var host = await RideHost.Start();
            var calendar = host.Calendar.NewCalendar();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 90);

            ride.EndWorkout.Execute().Subscribe();
            var card = host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Single();
            // The end card stops the ride; cancelling it keeps the same ride model as current.
            Assert.Equal(PlayerState.Stopped, ride.State);
            card.Cancel.Execute().Subscribe();
            Assert.Same(ride.Model, host.Get<RideModelCache>().Current);

            ride.EndWorkout.Execute().Subscribe();
            // Last picks the newest end card.
            card = host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Last();
            card.Save.Execute().Subscribe();
            var server = host.Calendar.Server.Store;
            // Saving finishes asynchronously, and the current ride model is cleared once it is
            // done.
            await RecordHost.Until(() => host.Get<RideModelCache>().Current == null);
            var local = host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Single(x => x.SynchronizationState == ElneTia.Interfaces.Enum.SynchronizationState.Idle && x.Started.Date == DateTime.UtcNow.Date && x.WorkoutId == 4);
            var uploaded = server.WorkoutRecords.Single(x => x.Id == local.Id);
            // Ninety seconds ridden give 90 data points, one per second, matching DurationSeconds.
            Assert.Equal(90, uploaded.Data.Count);
            Assert.Equal(("Eclipse", 1001, 90), (uploaded.Name, uploaded.MemberId, uploaded.DurationSeconds));
            Assert.True(local.Tss > 0);
            // The calendar built before the ride reads it again once the save's sync has ended.
            await RecordHost.Until(() => calendar.Items.Any(x => (x.Content as WorkoutRecordModel)?.Id == local.Id));
            Assert.Equal(local.Tss, calendar.Items.Select(x => x.Content).OfType<WorkoutRecordModel>().Single(x => x.Id == local.Id).Tss);
        }

        [Fact]
        public async Task ARideTheAppDidNotFinishIsRecoveredAtTheNextStartUploadedAndShownInTheCalendar()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 20);

            // The app ends mid-ride; the next start recovers first of all its services (Bootstrapper).
            host.Get<WorkoutRecordRecoveryService>().Initialize();
            var server = host.Calendar.Server.Store;
            await RecordHost.Until(() => host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Any(x => x.Started.Date == DateTime.UtcNow.Date && x.SynchronizationState == ElneTia.Interfaces.Enum.SynchronizationState.Idle));
            var uploaded = server.WorkoutRecords.Single(x => x.WorkoutId == 4 && x.Started.Date == DateTime.UtcNow.Date);
            // The recovered record holds the 20 s ridden before recovery ran, one data point per
            // second.
            Assert.Equal(("Eclipse", 20, 20), (uploaded.Name, uploaded.DurationSeconds, uploaded.Data.Count));
            Assert.Contains(host.Calendar.NewCalendar().Items, x => (x.Content as WorkoutRecordModel)?.Id == uploaded.Id);
        }

        [Fact]
        public async Task DiscardDropsTheRide()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 30);
            var before = host.Calendar.Server.Store.WorkoutRecords.Count;

            ride.EndWorkout.Execute().Subscribe();
            host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Single().Discard.Execute().Subscribe();
            Assert.Null(host.Get<RideModelCache>().Current);
            // After a discard there is no record for today locally, and the server's record count
            // is unchanged.
            Assert.DoesNotContain(host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList(), x => x.Started.Date == DateTime.UtcNow.Date);
            Assert.Equal(before, host.Calendar.Server.Store.WorkoutRecords.Count);
        }

        [Fact]
        public async Task IntensityScalesTheTargetAndTheModeListAndSliderSetTheTrainer()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 30);

            ride.Intensity = 110;
            host.Wait(1);
            // The ride is at second 31 (30 s plus the 1 s wait): 0.45 + 0.2·31/300 ≈ 0.4707 of 250
            // ≈ 117.7 W. At 110 % intensity that is ≈ 129.4, so the trainer load is 129.
            Assert.Equal((int) Math.Round((0.45 + 0.2 * 31 / 300) * 250 * 1.1), SimulatedRider.Load);

            ride.CurrentTrainerMode = TrainerMode.Resistance;
            ride.CurrentResistanceLevel = 40;
            // Resistance mode sends the slider level to the trainer in place of a power target.
            Assert.Equal((TrainerMode.Resistance, 40), (SimulatedRider.Mode, SimulatedRider.Load));
        }

        [Fact]
        public async Task RewindAsksFirstThenGoesBackToTheIntervalStartDroppingWhatWasRidden()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 320);
            Assert.True(ride.CanRewind);

            ride.Rewind.Execute().Subscribe();
            var warning = host.Shown(RegionNames.RideNotification).OfType<WorkoutDataLossWarningViewModel>().Single();
            warning.Cancel.Execute().Subscribe();
            // Cancelling the warning leaves the ridden time untouched.
            Assert.Equal(320, ride.TotalTime.TotalSeconds);

            ride.Rewind.Execute().Subscribe();
            host.Shown(RegionNames.RideNotification).OfType<WorkoutDataLossWarningViewModel>().Last().Continue.Execute().Subscribe();
            // Continue goes back to the start of the current interval at 300 s, dropping the 20 s
            // ridden in it.
            Assert.Equal(300, ride.TotalTime.TotalSeconds);
            host.Wait(10);
            ride.EndWorkout.Execute().Subscribe();
            host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Last().Save.Execute().Subscribe();
            await RecordHost.Until(() => host.Get<RideModelCache>().Current == null);
            // The 300 s kept plus the 10 s ridden after the rewind give 310 data points.
            Assert.Contains(host.Calendar.Server.Store.WorkoutRecords, x => x.WorkoutId == 4 && x.Data.Count == 310);
        }

        [Fact]
        public async Task ExtendingTheWarmUpPutsTheNextIntervalLaterAndUndoPutsItBack()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 100);
            Assert.True(ride.ShowExtendIntervalButton);

            ride.OpenExtendIntervalOptionsCommand.Execute().Subscribe();
            // Extending by 5 adds 300 s. At second 101 the warm-up has 199 s left (3:19), shown as
            // 8:19 after the extension.
            ride.ExtendIntervalCommand.Execute(5).Subscribe();
            Assert.False(ride.ShowExtendIntervalOptions || ride.ShowExtendIntervalButton);
            Assert.True(ride.ShowExtendIntervalUndo);
            host.Wait(1);
            Assert.Equal("8:19", ride.IntervalTimeRemainingFormatted);

            ride.UndoExtendIntervalCommand.Execute().Subscribe();
            host.Wait(1);
            // Undo removes the 300 s; at second 102, 198 s remain, shown as 3:18.
            Assert.Equal("3:18", ride.IntervalTimeRemainingFormatted);
            Assert.True(ride.ShowExtendIntervalButton);
        }

        [Fact]
        public async Task APastRideOffersLoadWorkoutUntilItsWorkoutIsRiddenThenResumeRide()
        {
            using var host = await RideHost.Start();
            var record = await RecordHost.Open(host.Calendar, 6);
            // Before any ride, the past record offers its workout to load but has nothing to
            // resume.
            Assert.True(await record.Ride.CanExecute.FirstAsync());
            Assert.False(await record.Resume.CanExecute.FirstAsync());

            record.Ride.Execute().Subscribe();
            var ride = host.Shown(RegionNames.Ride).OfType<RideViewModel>().Single();
            Assert.Equal("Eclipse", ride.WorkoutName);
            Assert.False(await record.Ride.CanExecute.FirstAsync());
            // Once a ride of that workout is under way, the two options swap, and resume brings
            // back the same ride.
            Assert.True(await record.Resume.CanExecute.FirstAsync());
            record.Resume.Execute().Subscribe();
            Assert.Same(ride, host.Shown(RegionNames.Ride).Single());
        }

        [Fact]
        public async Task AtTheWorkoutsEndTheClockStopsAndTheEndCardShows()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(3 + 3600 + 5);
            // The clock stops at 1:00:00 even though time ran 5 s past the end.
            Assert.Equal((PlayerState.Stopped, "1:00:00"), (ride.State, ride.TotalTimeFormatted));
            Assert.Single(host.Shown(RegionNames.RideNotification).OfType<WorkoutEndViewModel>());
            ride.PlayPause.Execute(true).Subscribe();
            host.Wait(5);
            // Play after the end does not restart the ride.
            Assert.Equal(PlayerState.Stopped, ride.State);
        }

        [Fact]
        public async Task TheStatsPanelHeightIsRememberedAndTheDevicesButtonLeadsToDevices()
        {
            using var host = await RideHost.Start();
            var ride = host.Load("Eclipse");
            ride.RideStatsPanelHeight = 321.5f;
            ride.PersistStatsPanelHeight.Execute().Subscribe();
            // Persisting stores the height, so a newly resolved RideViewModel reads it as
            // NewRideStatsPanelHeight.
            Assert.Equal(321.5f, host.Get<RideViewModel>().NewRideStatsPanelHeight);

            var devices = host.Get<DevicesViewModel>();
            host.Calendar.Host.Screens.Show(RegionNames.Main, devices);
            ride.NavigateToDevices.Execute().Subscribe();
            // The devices button shows the devices view model in the main region.
            Assert.Equal((RegionNames.Main, (object) devices), host.Calendar.Host.Screens.Shown.Last());
        }
    }
}
