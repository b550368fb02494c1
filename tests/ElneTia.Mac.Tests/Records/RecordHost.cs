using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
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
            var viewModel = calendar.NewCalendar();
            await viewModel.SelectCommand.Execute(viewModel.Items.First(x => x.Content is WorkoutRecordModel r && r.DateTime.Date == DateTime.Today.AddDays(-daysAgo)));
            return Assert.IsType<WorkoutRecordViewModel>(calendar.Host.Screens.Shown.Last().Item);
        }

        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
                await Task.Delay(50);
            Assert.True(condition());
        }
    }
}
