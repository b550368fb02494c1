/*
 * Checks the row of a future day with no content, and the calendar's own "+" and "View Online"
 * commands. The commands that open a page are observed by redirecting standard output and parsing
 * its "open: " lines. Whether "Start Training Plan" is offered depends on whether workouts are
 * scheduled from today on. The test deletes those workouts from the local database to see the
 * off-plan case.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// An empty day's row and the calendar's own buttons. In the sign-in tests' collection: "+" and
    /// "View Online" open a page.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class CalendarEmptyDayTests
    {
        [Fact]
        public async Task AnEmptyDayOffersAPlanOffAPlanAndAWorkoutAndPlusAndViewOnlineOpenTheCalendar()
        {
            using var calendar = await CalendarHost.Start();
            var viewModel = calendar.NewCalendar();
            // Picks the first day that has no content and is not in the past.
            var emptyDay = viewModel.Items.First(x => x.Content == null && !x.IsPast);

            // Each call builds a new row over the same day, so a row built after the database
            // changes reflects the new data.
            MacOsCalendarItemViewModel<DayCalendarItemViewModel> Row()
            {
                var row = calendar.Host.Get<MacOsCalendarItemViewModel<DayCalendarItemViewModel>>();
                row.Model = emptyDay;
                return row;
            }

            // Alex has workouts scheduled ahead, so is on a plan: only "Start Workout" shows.
            var day = Row().ContentViewModel;
            // While workouts are scheduled ahead, the plan command cannot run.
            Assert.False(await day.StartPlanCommand.CanExecute.FirstAsync());
            Assert.True(await day.StartWorkoutCommand.CanExecute.FirstAsync());

            // Opening a page writes an "open: <url>" line to standard output, so output is
            // captured while the three commands run.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await day.AddEventCommand.Execute();
                await viewModel.AddEventCommand.Execute();
                await viewModel.ViewOnlineCommand.Execute();
            }
            finally
            {
                // Restored in finally, so a failing command does not leave the console redirected
                // for later tests.
                Console.SetOut(console);
            }
            // Only lines that contain "/calendar" are kept; the three commands must each give the
            // path "calendar" once the slashes are trimmed.
            var opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(x => x.Contains("/calendar"));
            Assert.Equal(new[] { "calendar", "calendar", "calendar" }, opened.Select(x => new Uri(x.Substring("open: ".Length)).AbsolutePath.Trim('/')));

            // Off a plan, "Start Training Plan" shows too and goes to the Training Plans section.
            var database = calendar.Host.Database;
            // ToList runs the query before any delete. Only entries with a workout dated today or
            // later are removed, which takes the member off a plan.
            foreach (var scheduled in database.Get<ICanQueryByLinq<PlannedActivity>>().Query().ToList().Where(x => x.WorkoutId != null && x.Date >= DateTime.Today))
                database.Get<ICanDelete<PlannedActivity>>().Delete(scheduled);
            // Commit makes the deletions visible to the new row built below.
            database.UnitOfWork.Commit();
            var offPlan = Row().ContentViewModel;
            Assert.True(await offPlan.StartPlanCommand.CanExecute.FirstAsync());
            var shown = calendar.Host.Screens.Shown;
            // Cleared so that Assert.Single sees only the navigation that StartPlanCommand causes.
            shown.Clear();
            await offPlan.StartPlanCommand.Execute();
            // Exactly one screen is shown: the plans section, in the main region.
            var (region, section) = Assert.Single(shown);
            Assert.Equal(RegionNames.Main, region);
            Assert.IsType<PlansRegionViewModel>(section);
        }
    }
}
