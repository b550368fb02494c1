using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Tests.Workouts;
using Xunit;

namespace ElneTia.Mac.Tests.WorkoutDetail
{
    /// <summary>
    /// The detail panel's star through WorkoutViewModel and the workout service, over a synced database.
    /// </summary>
    [Collection(nameof(SignIn.SignInTests))]
    public class WorkoutDetailFavoriteTests
    {
        [Fact]
        public async Task ThePanelStarSavesTheFavouriteAndTheListsAgree()
        {
            using var host = await WorkoutsHost.Start();
            var all = host.Get<AllWorkoutsViewModel>();
            var favorites = host.Get<FavoriteWorkoutsViewModel>();
            var detail = host.Get<WorkoutViewModel>();
            // Galena starts unstarred, so the favourites hold only the synced 1 and 4.
            detail.Model = all.Items.Single(x => x.Name == "Galena");
            Assert.False(detail.IsFavorite);

            // As the star does: the two-way binding writes IsFavorite, its click runs Save.
            detail.IsFavorite = true;
            await detail.Save.Execute();

            // Galena's id, 6, joins the two synced favourites.
            Assert.Equal(new[] { 1, 4, 6 }, favorites.Items.Select(x => x.Id).OrderBy(x => x));
            Assert.True(all.Items.Single(x => x.Name == "Galena").IsFavorite);
            // The store is read under its Gate lock, as the other tests read it.
            lock (host.Server.Store.Gate)
            {
                Assert.Contains(host.Server.Store.Favorites, x => x.MemberId == 1001 && x.WorkoutId == 6 && x.IsFavorite);
            }

            detail.IsFavorite = false;
            await detail.Save.Execute();
            // Unstarring drops 6 and leaves the synced favourites.
            Assert.Equal(new[] { 1, 4 }, favorites.Items.Select(x => x.Id).OrderBy(x => x));
        }
    }
}
