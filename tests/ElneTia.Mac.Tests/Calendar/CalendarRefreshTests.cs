/*
 * Checks the calendar's refresh command. An item is added to the API server's store for a day that
 * is empty three days from today. Refresh then runs, with IsSynchronizing and the non-null
 * SyncStatus values recorded through replayed subscriptions. Afterwards the day shows the new
 * planned activity and loading has ended.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Calendar;
using ElneTia.Mac.Tests.SignIn;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// The refresh control's sync. In the sign-in tests' collection, beside the other calendar tests.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class CalendarRefreshTests
    {
        [Fact]
        public async Task RefreshSyncsShowingItsStepsAndAnItemAddedOnTheServerAppears()
        {
            using var calendar = await CalendarHost.Start();
            var viewModel = calendar.NewCalendar();
            var day = DateTime.Today.AddDays(3);
            // Before the refresh, that day has a single row with no content.
            Assert.Null(Assert.Single(viewModel.Items, x => x.Item.Date == day).Content);
            calendar.Server.Store.Add(new ApiServer.PlannedActivity
            {
                MemberId = 1001, Date = day, Name = "Hill Repeats", DistanceMeters = 30000, DurationSeconds = 4500, Tss = 80
            });

            // Replay keeps every value, including the current one sent on subscription, so the
            // observed sequence starts with false before the sync.
            var synchronizing = viewModel.WhenAnyValue(x => x.IsSynchronizing).Replay();
            var statuses = viewModel.WhenAnyValue(x => x.SyncStatus).Where(x => x != null).Replay();
            // Both are connected before Execute, so the true and false values the sync produces
            // are recorded.
            using (synchronizing.Connect())
            using (statuses.Connect())
            {
                await ((ReactiveCommand<Unit, Unit>) viewModel.RefreshCommand).Execute().Timeout(TimeSpan.FromSeconds(30));
                // False before, true during, false after: one full sync.
                Assert.Equal(new[] { false, true, false }, await synchronizing.Take(3).ToList());
                // At least one non-null status must have been seen within 100 ms of replaying.
                Assert.NotEmpty(await statuses.Take(TimeSpan.FromMilliseconds(100)).ToList());
            }

            // The day now holds exactly one row, the activity that was added on the server.
            var added = Assert.IsType<CalendarPlannedActivityData>(Assert.Single(viewModel.Items, x => x.Item.Date == day).Content);
            Assert.Equal(("Hill Repeats", 30000, 80), (added.Name, added.Distance.Value, added.Tss.Value));
            Assert.False(viewModel.IsLoading);
        }
    }
}
