/*
 * Tests Download and Resync on the Eclipse ride. Its kept file is removed before and after the
 * test, so the ride starts with no data here and the test leaves none behind. Download writes 3600
 * points, after which Download is disabled and Resync enabled.
 */
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Calendar;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    public class RecordOptionsTests
    {
        [Fact]
        public async Task DownloadKeepsTheRidesFileAndResyncUploadsItAgainWithIt()
        {
            using var calendar = await CalendarHost.Start();
            var id = calendar.Host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Single(x => x.Name == "Eclipse").Id;
            var file = RecordHost.FileOf(id);
            void Remove()
            {
                if (File.Exists(file)) File.Delete(file);
            }
            Remove();
            try
            {
                var ride = await RecordHost.Open(calendar, 6);
                // Without its file here the ride can be downloaded, not uploaded again.
                Assert.True(await ride.Download.CanExecute.FirstAsync());
                Assert.False(await ride.Resync.CanExecute.FirstAsync());

                await ride.Download.Execute();
                Assert.Equal(3600, calendar.Host.Get<IWorkoutRecordFileService>().Read(id).Count);
                Assert.False(await ride.Download.CanExecute.FirstAsync());
                Assert.True(await ride.Resync.CanExecute.FirstAsync());

                // A change kept only here reaches the server with the re-sync, which sends the ride's data along.
                var local = calendar.Host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Single(x => x.Id == id);
                // The new power source is saved and committed only through the local repository,
                // so the server can learn of it only through Resync. The assert at 461 checks that
                // it arrived together with all 3600 data points.
                local.PowerSource = "Smart Trainer";
                calendar.Host.Get<ICanSave<WorkoutRecord>>().Save(local);
                calendar.Host.Get<IUnitOfWork>().Commit();
                await ride.Resync.Execute();
                var server = calendar.Server.Store.WorkoutRecords.Single(x => x.Id == id);
                Assert.Equal(("Smart Trainer", 3600), (server.PowerSource, server.Data.Count));
            }
            finally
            {
                Remove();
            }
        }
    }
}
