/*
 * Sets IsFavorite on the Eclipse ride from six days ago and waits until the favourite row for
 * member 1001 and workout 4 disappears, then comes back, in both the server and local stores.
 * Reopening the ride checks that a new view model reads the star back.
 */
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Calendar;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    public class RecordFavoriteTests
    {
        [Fact]
        public async Task TheStarSavesTheRidesWorkoutAsFavourite()
        {
            using var calendar = await CalendarHost.Start();
            var ride = await RecordHost.Open(calendar, 6);
            Assert.False(ride.IsOutside);
            Assert.True(ride.IsFavorite);

            bool OnServer() => calendar.Server.Store.Favorites.Any(x => x.MemberId == 1001 && x.WorkoutId == 4 && x.IsFavorite);
            bool Local() => calendar.Host.Get<ICanQueryByLinq<MemberWorkout>>().Query().ToList().Any(x => x.MemberId == 1001 && x.WorkoutId == 4 && x.IsFavorite);
            ride.IsFavorite = false;
            await RecordHost.Until(() => !OnServer() && !Local());

            ride.IsFavorite = true;
            await RecordHost.Until(() => OnServer() && Local());
            Assert.True((await RecordHost.Open(calendar, 6)).IsFavorite);

        }
    }
}
