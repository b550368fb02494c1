/*
 * Saves a new ride through the record service under a fresh Guid id, so it exists only locally.
 * The test then opens it from the calendar, checks its single interval and deletes it through the
 * confirmation card. The finally block removes the ride's kept file whether or not an assert
 * failed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Calendar;
using ElneTia.Model.V3;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    public class RecordLocalRideTests
    {
        [Fact]
        public async Task ARideNotUploadedYetShowsItsFileAndIsDeletedOnlyHere()
        {
            using var calendar = await CalendarHost.Start();
            var id = Guid.NewGuid().ToString();
            try
            {
                // Builds 600 points with T from 0 to 599 at a steady 200 W, which matches the
                // ten-minute Duration. That is why the single interval reads 0:10:00 and 200.
                var points = Enumerable.Range(0, 600).Select(t => new WorkoutRecordPointModel { T = t, Power = 200, Target = 200, HeartRate = 140, Cadence = 90 }).ToList();
                await calendar.Host.Get<IWorkoutRecordService>().SaveAsync(new WorkoutRecord
                {
                    Id = id, MemberId = 1001, WorkoutId = 1, Name = "Baxter", Started = DateTime.UtcNow.AddDays(-2),
                    Duration = TimeSpan.FromMinutes(10), Ftp = 250, OriginalFtp = 250, PowerSource = "Trainer"
                }, points);

                var ride = await RecordHost.Open(calendar, 2);
                await RecordHost.Until(() => ride.Intervals != null);
                Assert.Equal(("0:10:00", "200"), (ride.Intervals.Single().Duration, ride.Intervals.Single().Power));
                // As for any ride whose file is already kept here, Download is disabled.
                Assert.False(await ride.Download.CanExecute.FirstAsync());

                await ride.Delete.Execute();
                var card = Assert.IsType<WorkoutRecordDeletionViewModel>(calendar.Host.Screens.Shown.Last().Item);
                await card.Delete.Execute();
                // Only the local store is checked, because this ride was never sent to the server.
                await RecordHost.Until(() => !calendar.Host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Any(x => x.Id == id));
                Assert.DoesNotContain(calendar.Host.Screens.Shown, x => x.Item == ride);
            }
            finally
            {
                if (File.Exists(RecordHost.FileOf(id))) File.Delete(RecordHost.FileOf(id));
            }
        }
    }
}
