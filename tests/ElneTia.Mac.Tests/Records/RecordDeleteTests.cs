/*
 * Tests deleting a past ride from its panel. Selecting a calendar row puts the ride's view model
 * in the Modal region. The local functions query the local store, the fake server's store, the
 * calendar rows and the notification region on each call, so every assert sees the current state.
 * The first Delete Ride press is cancelled on its confirmation card and the second is confirmed.
 */
using System.Linq;
using System.Threading.Tasks;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Calendar;
using ElneTia.Mac.Tests.Regions;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    [Collection(nameof(RegionHost))]
    public class RecordDeleteTests
    {
        [Fact]
        public async Task DeleteRideAsksFirstCancelKeepsTheRideAndDeleteRemovesItEverywhere()
        {
            using var calendar = await CalendarHost.Start();
            var regions = new RecordRegions(calendar);
            var rows = calendar.NewCalendar();
            await RecordHost.Select(rows, 3);
            NSApplication.Init();
            var ride = (WorkoutRecordViewModel) regions.Host.Engine.ItemsInRegion(RegionNames.Modal).Single();
            var id = ride.Model.Id;
            bool Local() => calendar.Host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Any(x => x.Id == id);
            // A server record still counts as present only while it is not marked Deleted.
            bool OnServer() => calendar.Server.Store.WorkoutRecords.Any(x => x.Id == id && !x.Deleted);
            bool InCalendar() => rows.Items.Any(x => (x.Content as WorkoutRecordModel)?.Id == id);
            object[] Cards() => regions.Host.Engine.ItemsInRegion(RegionNames.Notification);
            NotificationWorkoutRecordDeletionView Card() => RegionHost.Find<NotificationWorkoutRecordDeletionView>(regions.Notification.View).Single();

            regions.Option("Delete Ride").PerformClick(null);
            Assert.Single(Cards());
            Assert.Equal("Delete this Ride?", Card().Title.StringValue);
            Card().CancelButton.PerformClick(null);
            Assert.Empty(Cards());
            // After cancelling, the ride is still in all three places and its panel is still open.
            Assert.True(Local() && OnServer() && InCalendar());
            Assert.Same(ride, regions.Host.Engine.ItemsInRegion(RegionNames.Modal).Single());

            regions.Option("Delete Ride").PerformClick(null);
            Card().DeleteButton.PerformClick(null);
            Assert.Empty(Cards());
            // The deletion finishes asynchronously, so Until checks up to 200 times, 50 ms apart
            // (about ten seconds), until the ride is gone everywhere and the panel has closed.
            await RecordHost.Until(() => !Local() && !OnServer() && !InCalendar() && regions.Host.Engine.ItemsInRegion(RegionNames.Modal).Length == 0);
        }
    }
}
