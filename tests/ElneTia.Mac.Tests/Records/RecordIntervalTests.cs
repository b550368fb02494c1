/*
 * Opens the Baxter ride from three days ago and waits for its intervals, which arrive after the
 * panel opens. It then selects the fourth interval and checks its name, duration and power.
 */
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Mac.Tests.Calendar;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    public class RecordIntervalTests
    {
        [Fact]
        public async Task PickingAnIntervalSelectsItInTheViewModel()
        {
            using var calendar = await CalendarHost.Start();
            var ride = await RecordHost.Open(calendar, 3);
            await RecordHost.Until(() => ride.Intervals != null);
            Assert.Null(ride.SelectedInterval);

            ride.SelectedInterval = ride.Intervals[3];
            Assert.Equal(("Interval 4", "0:10:00", "224"), (ride.SelectedInterval.Name, ride.SelectedInterval.Duration, ride.SelectedInterval.Power));
        }
    }
}
