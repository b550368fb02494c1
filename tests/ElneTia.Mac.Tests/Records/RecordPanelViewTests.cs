/*
 * Opens a past ride's record panel through the calendar and checks that the view matches its view
 * model: the header, stats, plot, intervals, notes, icons and the more-options list. The record is
 * edited and committed first. The regions are built before the selection so that the engine they
 * register receives the panel. The command states are read before the view is touched. The online
 * option is checked through what its click writes to the console.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Calendar;
using ElneTia.Mac.Tests.Regions;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    [Collection(nameof(RegionHost))]
    public class RecordPanelViewTests
    {
        [Fact]
        public async Task ThePanelShowsTheRideWithItsIconsAndOnlyTheOptionsThatCanRun()
        {
            using var calendar = await CalendarHost.Start();
            // Baxter's ride counted as one of Spencer, a workout of alex's team.
            var local = calendar.Host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Single(x => x.Name == "Baxter");
            local.WorkoutId = 5;
            // Saving alone is not enough: the commit puts the changed workout id in the database
            // before the panel reads the record.
            calendar.Host.Get<ICanSave<WorkoutRecord>>().Save(local);
            calendar.Host.Get<IUnitOfWork>().Commit();
            // This must come before Select, because the constructor registers this region host's
            // engine in the calendar's container, and so the panel opens in this modal region.
            var regions = new RecordRegions(calendar);
            await RecordHost.Select(calendar.NewCalendar(), 3);
            var ride = (WorkoutRecordViewModel) regions.Host.Engine.ItemsInRegion(RegionNames.Modal).Single();
            // The intervals arrive after the panel opens, so the checks below wait for them
            // instead of reading a list that is still null.
            await RecordHost.Until(() => ride.Intervals != null);
            var canRun = new[] { await ride.Ride.CanExecute.FirstAsync(), await ride.Resync.CanExecute.FirstAsync(), await ride.Resume.CanExecute.FirstAsync() };
            // After the awaits the test's thread plays the program's main thread again.
            AppKit.NSApplication.Init();

            var panel = regions.Panel;
            Assert.Equal(("Baxter", ride.DateTimeFormatted), (panel.Header.Title.StringValue, panel.Header.RiddenOn.StringValue));
            var stats = panel.SubHeader;
            // The expected list and the stats list are in the same order. Each formatted string
            // comes from the view model, so only the duration, FTP and power source are literal.
            Assert.Equal(new[] { "1:00:00", ride.NormalizedPowerFormatted, ride.TssFormatted, ride.IntensityFactorFormatted, ride.KjFormatted, "250", "Power Meter" },
                new[] { stats.Duration, stats.Np, stats.Tss, stats.If, stats.Kj, stats.Ftp, stats.PowerSource }.Select(x => x.Value));
            Assert.Same(ride.PlotViewModel.PlotModel, panel.Content.PlotView.Model);
            Assert.Equal(7, panel.Content.IntervalsView.Items.Count);
            Assert.Equal("Felt strong on the last one.", panel.Content.NotesInput.StringValue);
            var icons = panel.Content.IconsGroup;
            Assert.Equal((true, "Riverside Riders", true, false, false), (icons.ShowTeam, icons.TeamToolTip, icons.ShowNotes, icons.ShowCustom, icons.ShowVideo));

            // Each option that may not run shows only while its command can; without its file here the ride is not re-synced.
            Assert.Equal(canRun, new[] { "Load Workout", "Re-sync Ride", "Resume Ride" }.Select(x => !regions.Option(x).Hidden));
            Assert.True(regions.Option("Re-sync Ride").Hidden);
            // These three options are expected to be visible whatever the command states are.
            Assert.All(new[] { "View Ride Online", "Download", "Delete Ride" }, x => Assert.False(regions.Option(x).Hidden));

            var output = new StringWriter();
            var console = Console.Out;
            // The click reports through the console, so its output is captured here. The finally
            // block puts the old writer back even when the click throws.
            Console.SetOut(output);
            try
            {
                regions.Option("View Ride Online").PerformClick(null);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains(output.ToString().Split('\n'), x => x.Contains("/calendar/rides/" + local.Id));
        }
    }
}
