/*
 * Checks that selecting each kind of calendar row opens its matching panel in the modal region,
 * that each panel shows the item's data, and that an empty day opens nothing. Open selects the
 * first row whose content passes the predicate and returns the last shown screen, typed. The links
 * of the race and trip panels are checked by capturing standard output and parsing its "open: "
 * lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Calendar;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// Opening the calendar's rows. In the sign-in tests' collection: the online links read standard output.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class CalendarItemTests
    {
        [Fact]
        public async Task EachRowOpensItsPanelInTheModalRegionAndThePanelsOpenTheirItemOnline()
        {
            using var calendar = await CalendarHost.Start();
            var viewModel = calendar.NewCalendar();
            var today = DateTime.Today;
            var shown = calendar.Host.Screens.Shown;

            // Selects the first matching item, then checks that the newest shown screen is in the
            // modal region and of type T. Assert.IsType throws if the panel has another type.
            async Task<T> Open<T>(Func<object, bool> content)
            {
                await viewModel.SelectCommand.Execute(viewModel.Items.First(x => content(x.Content)));
                // The last entry is taken, because Shown keeps the screens opened earlier in this
                // test.
                var (region, item) = shown.Last();
                Assert.Equal(RegionNames.Modal, region);
                return Assert.IsType<T>(item);
            }

            var workout = await Open<WorkoutViewModel>(x => (x as WorkoutModel)?.Name == "Eclipse");
            Assert.Equal(("Eclipse", "1:00:00"), (workout.Name, workout.Duration));
            Assert.NotEmpty(workout.Zones);

            // The ride whose date is six days before today.
            var ride = await Open<WorkoutRecordViewModel>(x => x is WorkoutRecordModel r && r.DateTime.Date == today.AddDays(-6));
            Assert.False(string.IsNullOrEmpty(ride.Name));
            // The formatted date starts with the long date in the current culture, for example
            // "Monday, March 4, 2024" for that day.
            Assert.StartsWith(today.AddDays(-6).ToString("dddd, MMMM d, yyyy"), ride.DateTimeFormatted);
            Assert.NotNull(ride.DurationFormatted);

            var note = await Open<AnnotationViewModel>(x => (x as Annotation)?.Title == "New saddle");
            Assert.Equal(("New saddle", "Check the fit after the ride."), (note.Title, note.Text));
            var noteStyle = note.StyleIndex;
            var trip = await Open<AnnotationViewModel>(x => (x as Annotation)?.Title == "Family trip");
            Assert.Equal(("Family trip", "No bike for four days."), (trip.Title, trip.Text));
            // The two annotations must show different styles.
            Assert.NotEqual(noteStyle, trip.StyleIndex);

            // A race five days ahead, 40000 in distance and one hour long, that is neither
            // completed nor past.
            var race = await Open<PlannedActivityViewModel>(x => (x as CalendarPlannedActivityData)?.Name == "Spring Criterium");
            Assert.Equal(today.AddDays(5), race.Date);
            Assert.Equal(40000d, race.Distance);
            Assert.Equal(TimeSpan.FromHours(1), race.Duration);
            Assert.Equal(110, race.Tss);
            Assert.False(race.IsCompleted || race.IsInPast);
            Assert.Equal("Start at 10:00. Warm up on the rollers.", race.DisplayNotes);
            // Opening online writes "open: <url>" to standard output, which is captured here and
            // restored in finally.
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await race.OpenOnlineCommand.Execute();
                await trip.OpenOnlineCommand.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            // The trailing slash in "/calendar/" keeps only item links: the activity and the
            // annotation, in the order they were run.
            var opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(x => x.Contains("/calendar/"));
            Assert.Equal(new[] { "calendar/activities/5", "calendar/annotations/3" },
                opened.Select(x => new Uri(x.Substring("open: ".Length)).AbsolutePath.Trim('/')));

            var ridden = await Open<PlannedActivityViewModel>(x => (x as CalendarPlannedActivityData)?.Name == "Group Ride");
            // Group Ride is dated in the past, and its notes are still shown.
            Assert.True(ridden.IsInPast);
            Assert.Equal("Coffee stop at the bakery.", ridden.DisplayNotes);

            // A day with nothing on it opens nothing.
            var count = shown.Count;
            await viewModel.SelectCommand.Execute(viewModel.Items.First(x => x.Content == null));
            Assert.Equal(count, shown.Count);
        }
    }
}
