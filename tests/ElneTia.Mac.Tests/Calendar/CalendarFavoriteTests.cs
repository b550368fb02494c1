/*
 * Checks that toggling the star of a scheduled workout's row is saved both on the server and
 * locally, and that a new calendar reads it back. The Star helper finds the row by workout name,
 * flips the model's IsFavorite and runs Save, as the row's buttons do. The results are checked in
 * the server's store, in the local MemberWorkout table and in a freshly built calendar.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.Calendar
{
    /// <summary>
    /// The star of a scheduled workout's row, as the row's controller works it. In the sign-in tests' collection,
    /// beside the other calendar tests.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class CalendarFavoriteTests
    {
        [Fact]
        public async Task TheStarOfAScheduledWorkoutStoresTheFavouriteOnTheServerAndLocally()
        {
            using var calendar = await CalendarHost.Start();
            var viewModel = calendar.NewCalendar();

            // Each call builds a new row view model and flips the current value, so calling it
            // twice on one name would undo the change.
            async Task<WorkoutItemViewModel> Star(string name)
            {
                var row = calendar.Host.Get<MacOsCalendarItemViewModel<WorkoutItemViewModel>>();
                row.Model = viewModel.Items.First(x => (x.Content as WorkoutModel)?.Name == name);
                var workout = row.ContentViewModel;
                // What the row's star buttons do.
                workout.Model.IsFavorite = !workout.IsFavorite;
                await workout.Save.Execute();
                return workout;
            }

            // Eclipse (4) is a favourite, Spencer (5) is not.
            Assert.False((await Star("Eclipse")).IsFavorite);
            Assert.True((await Star("Spencer")).IsFavorite);

            lock (calendar.Server.Store.Gate)
            {
                // Workout 1 stays a favourite, 4 (Eclipse) drops out and 5 (Spencer) joins.
                // Deleted entries are excluded, so an entry for 4 that is only marked deleted
                // still counts as gone.
                Assert.Equal(new[] { 1, 5 }, calendar.Server.Store.Favorites.Where(x => x.MemberId == 1001 && x.IsFavorite && !x.Deleted)
                    .Select(x => x.WorkoutId).OrderBy(x => x));
            }
            // The local table must hold the same set as the server.
            Assert.Equal(new[] { 1, 5 }, calendar.Host.Get<ICanQueryByLinq<MemberWorkout>>().Query().ToList()
                .Where(x => x.IsFavorite).Select(x => x.WorkoutId).OrderBy(x => x));
            // A new view model rebuilds its items from stored data, so the flags here show what
            // was actually saved.
            var again = calendar.NewCalendar().Items.Select(x => x.Content).OfType<WorkoutModel>().ToList();
            Assert.Equal(new[] { false, true }, new[] { "Eclipse", "Spencer" }.Select(n => again.First(x => x.Name == n).IsFavorite));
        }
    }
}
