using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;
using ElneTia.Mac.Tests.Calendar;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    /// <summary>
    /// alex signed in and synced (CalendarHost), with one of the seeded rides opened from its calendar row.
    /// </summary>
    public static class RecordHost
    {
        /// <summary>
        /// The seeded ride of that many days ago: Baxter (3, workout 1) or Eclipse (6, workout 4).
        /// </summary>
        public static async Task<WorkoutRecordViewModel> Open(CalendarHost calendar, int daysAgo)
        {
            await Select(calendar.NewCalendar(), daysAgo);
            return Assert.IsType<WorkoutRecordViewModel>(calendar.Host.Screens.Shown.Last().Item);
        }

        public static async Task Select(MacOsCalendarViewModel viewModel, int daysAgo) =>
            await viewModel.SelectCommand.Execute(viewModel.Items.First(x => x.Content is WorkoutRecordModel r && r.DateTime.Date == DateTime.Today.AddDays(-daysAgo)));

        /// <summary>
        /// Where the ride's file is kept (WorkoutRecordFileService).
        /// </summary>
        public static string FileOf(string recordId) => Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "WorkoutRecords", recordId + ".json");

        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition());
        }
    }
}
