/*
 * Drives the workout tabs end to end against a freshly synced database, with each test starting
 * its own host. Expected values come from the database rows or from the server's store, and the
 * view models' lists are checked against them. Search and filters go through the one
 * FiltersViewModel that every tab shares, and row changes go through a WorkoutItemViewModel that
 * the Item helper points at a listed model. Tests that open a page swap standard output to read
 * back the address written after "open: ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.Workouts
{
    /// <summary>
    /// The workout lists through their view models and the workout cache, over the database a first sync
    /// filled from the API stand-in. With the sign-in tests, one at a time: the team test reads standard output.
    /// </summary>
    [Collection(nameof(SignIn.SignInTests))]
    public class WorkoutListTests
    {
        [Fact]
        public async Task TheAllTabListsEveryWorkoutWithItsValuesAndIcons()
        {
            using var host = await WorkoutsHost.Start();
            var all = host.Get<AllWorkoutsViewModel>();
            // The database rows give the expected ids, count and values, independent of the view
            // models.
            var rows = host.Get<ICanQueryByLinq<Workout>>().Query().ToArray();

            Assert.Equal(rows.Select(x => x.Id).OrderBy(x => x), all.Items.Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(rows.Length, all.WorkoutCount);
            // The default order is by name, ignoring case, so the list must equal its own sorted
            // copy.
            Assert.Equal(all.Items.Select(x => x.Name).OrderBy(x => x, StringComparer.OrdinalIgnoreCase), all.Items.Select(x => x.Name));

            var baxter = Item(host, all, "Baxter");
            Assert.Equal("1:00:00", baxter.Duration);
            Assert.True(baxter.HasPrescribedValues);
            // Baxter is the row with id 1; Tss is shown with no decimals (F0) and the intensity
            // factor with two (F2).
            Assert.Equal(rows.Single(x => x.Id == 1).Tss.ToString("F0"), baxter.Tss);
            Assert.Equal(rows.Single(x => x.Id == 1).IntensityFactor.ToString("F2"), baxter.IntensityFactorFormatted);
            Assert.Contains("Sweet Spot", baxter.ZonesFormatted);
            Assert.True(baxter.HasInstructions);
            Assert.True(baxter.IsFavorite);
            Assert.False(baxter.IsCustom || baxter.IsVideo || baxter.IsTeam);

            Assert.True(Item(host, all, "My Over-Unders").IsCustom);
            var video = Item(host, all, "Valley Roads");
            Assert.True(video.IsVideo);
            Assert.Equal("Hill Country Films", video.VideoPublisherName);
            var team = Item(host, all, "Team Tuesday Tempo");
            Assert.True(team.IsTeam);
            Assert.Equal(new[] { "Riverside Riders" }, team.Teams);

            // Nothing matches: the list is empty, so the tab shows its "No Workouts Found" view.
            host.Get<FiltersViewModel>().Term = "no such workout";
            // Setting Term updates the lists straight away; the assertions that follow do not
            // wait.
            Assert.Empty(all.Items);
            Assert.Equal(0, all.WorkoutCount);
            // The count is a string, so an empty result shows "0".
            Assert.Equal("0", host.Get<FiltersViewModel>().CountFormatted);
        }

        [Fact]
        public async Task SearchNarrowsEveryListToMatchingNamesAndClearingBringsThemBack()
        {
            using var host = await WorkoutsHost.Start();
            var all = host.Get<AllWorkoutsViewModel>();
            var favorites = host.Get<FavoriteWorkoutsViewModel>();
            var filters = host.Get<FiltersViewModel>();
            // The full count is kept so it can be compared after the term is cleared.
            var count = all.Items.Count;

            // A lower-case term still finds all three Baxter workouts, in name order, so matching
            // ignores case.
            filters.Term = "baxter";
            Assert.Equal(new[] { "Baxter", "Baxter +1", "Baxter -1" }, all.Items.Select(x => x.Name));
            // The favorites tab narrows too, because it shares the same filters object.
            Assert.Equal(new[] { "Baxter" }, favorites.Items.Select(x => x.Name));

            filters.Term = string.Empty;
            Assert.Equal(count, all.Items.Count);
            // Clearing the term restores both lists, and the favorites tab holds its two entries
            // again.
            Assert.Equal(2, favorites.Items.Count);
        }

        [Fact]
        public async Task FiltersNarrowTheListsShowTheCountAndResetBringsTheFullListBack()
        {
            using var host = await WorkoutsHost.Start();
            var all = host.Get<AllWorkoutsViewModel>();
            var filters = host.Get<FiltersViewModel>();
            // This snapshot of the unfiltered list is what each filter's expected result is
            // computed from.
            var every = all.Items.ToArray();
            int[] Ids(IEnumerable<WorkoutModel> workouts) => workouts.Select(x => x.Id).ToArray();
            Assert.False(filters.IsFiltering);

            // Duration buckets include their lower bound and exclude the upper: a 30-minute
            // workout falls in 30-60, a 60-minute one does not.
            filters.Durations.Add("30-60 min");
            Assert.True(filters.IsFiltering);
            Assert.Equal(Ids(every.Where(x => x.Duration >= TimeSpan.FromMinutes(30) && x.Duration < TimeSpan.FromMinutes(60))), Ids(all.Items));
            Assert.NotEmpty(all.Items);
            Assert.NotEqual(every.Length, all.Items.Count);
            Assert.Equal(all.Items.Count.ToString(), filters.CountFormatted);
            // Two buckets in one category combine with OR, so 30-60 plus 60-90 covers 30 up to 90
            // minutes.
            filters.Durations.Add("60-90 min");
            Assert.Equal(Ids(every.Where(x => x.Duration >= TimeSpan.FromMinutes(30) && x.Duration < TimeSpan.FromMinutes(90))), Ids(all.Items));
            filters.Durations.Remove("30-60 min");
            filters.Durations.Add("0-30 min");
            filters.Durations.Add("90+ min");
            // Now 60-90, 0-30 and 90+ are set, so only 30 up to 60 minutes is left out.
            Assert.Equal(Ids(every.Where(x => x.Duration < TimeSpan.FromMinutes(30) || x.Duration >= TimeSpan.FromMinutes(60))), Ids(all.Items));
            // ReactiveCommand.Execute returns a cold observable; the Subscribe call is what
            // actually runs the reset.
            filters.Reset.Execute().Subscribe();
            Assert.Equal(Ids(every), Ids(all.Items));

            filters.Zones.Add("Threshold");
            Assert.Equal(Ids(every.Where(x => x.Zones.Contains("Threshold"))), Ids(all.Items));
            Assert.NotEmpty(all.Items);
            filters.Intensities.Add("High");
            // Filters in different categories combine with AND: the Threshold zone and an
            // intensity factor of at least .85.
            Assert.Equal(Ids(every.Where(x => x.Zones.Contains("Threshold") && x.IntensityFactor >= .85)), Ids(all.Items));
            filters.Reset.Execute().Subscribe();

            filters.Intensities.Add("Low");
            // Low means an intensity factor below .75.
            Assert.Equal(Ids(every.Where(x => x.IntensityFactor < .75)), Ids(all.Items));
            Assert.NotEmpty(all.Items);
            filters.Intensities.Add("Moderate");
            // Adding Moderate widens this to below .85, so Moderate covers .75 up to .85.
            Assert.Equal(Ids(every.Where(x => x.IntensityFactor < .85)), Ids(all.Items));
            filters.Reset.Execute().Subscribe();

            filters.HasInstructions = true;
            Assert.Equal(Ids(every.Where(x => x.HasInstructions)), Ids(all.Items));
            Assert.NotEmpty(all.Items);
            // Together, these two checks show that the flag really narrows the list: some workouts
            // have instructions and some do not.
            Assert.NotEqual(every.Length, all.Items.Count);

            // The empty state's "Clear Search & Filters".
            filters.Term = "baxter";
            // The term and the zone together match no workout, so the list is empty.
            filters.Zones.Add("Recovery");
            Assert.Empty(all.Items);
            // The empty view's command clears the term and every filter in one step.
            all.EmptyViewModel.ClearFiltersAndSearch.Execute().Subscribe();
            Assert.False(filters.IsFiltering);
            Assert.Equal(Ids(every), Ids(all.Items));
            Assert.Equal(every.Length.ToString(), filters.CountFormatted);
        }

        [Fact]
        public async Task EachSortOptionReordersTheListAsItsLabelSays()
        {
            using var host = await WorkoutsHost.Start();
            var all = host.Get<AllWorkoutsViewModel>();
            var filters = host.Get<FiltersViewModel>();
            var created = host.Get<ICanQueryByLinq<Workout>>().Query().ToDictionary(x => x.Id, x => x.Created);
            // The dates must differ, or any order would pass the date checks.
            Assert.True(created.Values.Distinct().Count() > 1);

            // The command's Unit result is taken only so each call awaits the sort first. The
            // expected order is the current list re-sorted by the key, with ties broken by name
            // ignoring case; the two id arrays match only if the list already is in that order.
            async Task Sorted<TKey>(System.Reactive.Unit _, Func<WorkoutModel, TKey> key, bool ascending, IComparer<TKey> comparer = null)
            {
                comparer ??= Comparer<TKey>.Default;
                var expected = (ascending ? all.Items.OrderBy(key, comparer) : all.Items.OrderByDescending(key, comparer)).ThenBy(x => x.Name, StringComparer.OrdinalIgnoreCase);
                Assert.Equal(expected.Select(x => x.Id).ToArray(), all.Items.Select(x => x.Id).ToArray());
                // Nothing else is awaited inside, and this keeps the helper awaitable.
                await Task.CompletedTask;
            }

            await Sorted(await filters.SortNameDescending.Execute(), x => x.Name, false, StringComparer.OrdinalIgnoreCase);
            Assert.Equal("Valley Roads", all.Items.First().Name);
            await Sorted(await filters.SortNameAscending.Execute(), x => x.Name, true, StringComparer.OrdinalIgnoreCase);
            Assert.Equal("Baxter", all.Items.First().Name);
            // Date: the panel's "Newest" (its ascending choice) lists the newest first, "Oldest" the oldest first.
            await Sorted(await filters.SortUpdatedAscending.Execute(), x => created[x.Id], false);
            Assert.Equal(created.Values.Max(), created[all.Items.First().Id]);
            await Sorted(await filters.SortUpdatedDescending.Execute(), x => created[x.Id], true);
            await Sorted(await filters.SortDurationAscending.Execute(), x => x.Duration, true);
            await Sorted(await filters.SortDurationDescending.Execute(), x => x.Duration, false);
            Assert.True(all.Items.First().Duration > all.Items.Last().Duration);
            // A workout with no Tss sorts as 0, so it comes first when ascending and last when
            // descending.
            await Sorted(await filters.SortTssAscending.Execute(), x => x.Tss ?? 0, true);
            await Sorted(await filters.SortTssDescending.Execute(), x => x.Tss ?? 0, false);
            // The strict comparison also shows that the data holds more than one Tss value, so the
            // sort check means something.
            Assert.True(all.Items.First().Tss > all.Items.Last().Tss);
            await Sorted(await filters.SortIntensityFactorAscending.Execute(), x => x.IntensityFactor ?? 0, true);
            await Sorted(await filters.SortIntensityFactorDescending.Execute(), x => x.IntensityFactor ?? 0, false);
            Assert.True(all.Items.First().IntensityFactor > all.Items.Last().IntensityFactor);
        }

        [Fact]
        public async Task TheFavoritesTabListsExactlyTheFavorites()
        {
            using var host = await WorkoutsHost.Start();
            var favorites = host.Get<FavoriteWorkoutsViewModel>();

            // The synced data marks workouts 1 and 4 as favorites for the signed-in member.
            Assert.Equal(new[] { 1, 4 }, favorites.Items.Select(x => x.Id).OrderBy(x => x));
            Assert.Equal(2, favorites.WorkoutCount);
            Assert.All(favorites.Items, x => Assert.True(x.IsFavorite));
        }

        [Fact]
        public async Task TheRowStarMarksAndUnmarksAFavoriteOnTheServerAndAfterARestart()
        {
            // This is not a using declaration because Restart swaps the host; the finally block
            // disposes whichever host is current.
            var host = await WorkoutsHost.Start();
            try
            {
                var all = host.Get<AllWorkoutsViewModel>();
                var favorites = host.Get<FavoriteWorkoutsViewModel>();

                // As the row's star does: flip the model's mark, then save.
                var eclipse = Item(host, all, "Eclipse");
                // Eclipse starts as a favorite and Galena does not; after the two saves, the
                // favorite ids change from 1 and 4 to 1 and 6.
                eclipse.Model.IsFavorite = !eclipse.IsFavorite;
                await eclipse.Save.Execute();
                Assert.False(eclipse.IsFavorite);
                var galena = Item(host, all, "Galena");
                galena.Model.IsFavorite = !galena.IsFavorite;
                await galena.Save.Execute();
                Assert.True(galena.IsFavorite);

                Assert.Equal(new[] { 1, 6 }, favorites.Items.Select(x => x.Id).OrderBy(x => x));
                Assert.Equal(new[] { 1, 6 }, all.Items.Where(x => x.IsFavorite).Select(x => x.Id).OrderBy(x => x));
                // The store is read under its Gate lock, the same object this class locks when it
                // edits teams.
                lock (host.Server.Store.Gate)
                {
                    // Member 1001 is the signed-in member, so this shows that the server holds the
                    // new marks, not only the client.
                    Assert.Equal(new[] { 1, 6 }, host.Server.Store.Favorites.Where(x => x.MemberId == 1001 && x.IsFavorite).Select(x => x.WorkoutId).OrderBy(x => x));
                }

                // The new host reads the saved database, so the marks are back without another
                // sign-in.
                host = host.Restart();
                Assert.Equal(new[] { 1, 6 }, host.Get<FavoriteWorkoutsViewModel>().Items.Select(x => x.Id).OrderBy(x => x));

                // Unmarking every favourite leaves the tab empty ("No Favorite Workouts").
                all = host.Get<AllWorkoutsViewModel>();
                // Baxter and Galena are the two favorites left after the changes above.
                foreach (var name in new[] { "Baxter", "Galena" })
                {
                    var item = Item(host, all, name);
                    item.Model.IsFavorite = false;
                    await item.Save.Execute();
                }
                Assert.Empty(host.Get<FavoriteWorkoutsViewModel>().Items);
                Assert.Equal(0, host.Get<FavoriteWorkoutsViewModel>().WorkoutCount);
            }
            finally
            {
                host.Dispose();
            }
        }

        [Fact]
        public async Task RefreshSyncsShowingItsStepsAndAWorkoutAddedOnTheServerAppears()
        {
            using var host = await WorkoutsHost.Start();
            var workouts = host.Get<WorkoutsViewModel>();
            Assert.DoesNotContain(workouts.AllWorkoutsViewModel.Items, x => x.Name == "Fresh Legs");
            // One step of 1200 seconds at 0.6 gives the 20 minutes checked below and, for this
            // data, the Endurance zone.
            host.Server.Store.Add(new ApiServer.Workout { Name = "Fresh Legs", Steps = new List<double[]> { new[] { 1200d, 0.6 } } });
            var running = new List<bool>();
            var statuses = new List<string>();
            // WhenAnyValue emits the current value on subscribe, which is why the flag list begins
            // with false.
            using (workouts.WhenAnyValue(x => x.IsSynchronizing).Subscribe(running.Add))
            using (workouts.WhenAnyValue(x => x.SyncStatus).Where(x => x != null).Subscribe(statuses.Add))
            {
                await workouts.RefreshCommand.Execute();
            }

            // The sequence idle, running, idle shows that the refresh raises the flag for the sync
            // and lowers it afterwards.
            Assert.Equal(new[] { false, true, false }, running);
            Assert.Contains("Synchronizing workouts...", statuses);
            var fresh = Assert.Single(workouts.AllWorkoutsViewModel.Items, x => x.Name == "Fresh Legs");
            Assert.Equal(TimeSpan.FromMinutes(20), fresh.Duration);
            Assert.Equal(new[] { "Endurance" }, fresh.Zones);
        }

        [Fact]
        public async Task TheTeamTabShowsTheMembersTeamsAsTilesAndATilesWorkouts()
        {
            using var host = await WorkoutsHost.Start();
            var teams = host.Get<TeamWorkoutsViewModel>();

            // With a team available, the tab opens on the team tiles.
            Assert.Equal(TeamWorkoutsState.GroupsSelection, teams.State);
            var riders = Assert.Single(teams.GroupModels);
            Assert.Equal("Riverside Riders", riders.Name);
            Assert.Equal("A small club riding the river loop on Tuesdays.", riders.Description);
            Assert.True(riders.IsPrivate);
            // The tile counts the team's two workouts.
            Assert.Equal(2, riders.WorkoutCount);

            await teams.SelectGroup.Execute(riders);
            Assert.Equal(TeamWorkoutsState.WorkoutsList, teams.State);
            Assert.Equal("Riverside Riders", teams.GroupName);
            // Once a team is picked, its workouts are listed by name and the shared term narrows
            // them.
            Assert.Equal(new[] { "Spencer", "Team Tuesday Tempo" }, teams.WorkoutModels.Select(x => x.Name));
            host.Get<FiltersViewModel>().Term = "tuesday";
            Assert.Equal(new[] { "Team Tuesday Tempo" }, teams.WorkoutModels.Select(x => x.Name));
            host.Get<FiltersViewModel>().Term = "climbs";
            // A term that matches none of the team's workouts moves to the no-results state, not
            // back to the tiles.
            Assert.Equal(TeamWorkoutsState.GroupSelectedNoResults, teams.State);

            await teams.DeselectGroup.Execute();
            Assert.Equal(TeamWorkoutsState.GroupsSelection, teams.State);
            // Deselecting empties the workout list as well as changing the state.
            Assert.Empty(teams.WorkoutModels);
        }

        [Fact]
        public async Task WithNoTeamTheTabSaysSoAndJoinOpensTheTeamsPage()
        {
            using var host = await WorkoutsHost.Start();
            lock (host.Server.Store.Gate)
            {
                // Member 1001 is removed from team 1 under the store lock and the team is touched;
                // the refresh below brings the change to the client.
                var team = host.Server.Store.Teams.Single(x => x.Id == 1);
                team.MemberIds.Remove(1001);
                host.Server.Store.Touch(team);
            }
            await host.Get<WorkoutsViewModel>().RefreshCommand.Execute();
            var teams = host.Get<TeamWorkoutsViewModel>();
            // With no team left, the tab reports Empty.
            Assert.Equal(TeamWorkoutsState.Empty, teams.State);

            var output = new System.IO.StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await teams.Join.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Join writes a single line: "open: " followed by the teams page address.
            Assert.Equal("/teams", new Uri(output.ToString().Trim().Substring("open: ".Length)).AbsolutePath);
        }

        [Fact]
        public async Task TheVideoTabShowsPublisherTilesAndAPublishersWorkouts()
        {
            using var host = await WorkoutsHost.Start();
            var videos = host.Get<WorkoutsViewModel>().VideoWorkoutsViewModel;

            Assert.Equal(VideoWorkoutsState.GroupListAvailable, videos.State);
            var films = Assert.Single(videos.GroupModels);
            Assert.Equal("Hill Country Films", films.Description);
            // There is one publisher tile, and it counts its one workout.
            Assert.Equal(1, films.WorkoutCount);

            await videos.SelectGroup.Execute(films);
            Assert.Equal(VideoWorkoutsState.WorkoutListAvailable, videos.State);
            Assert.Equal("Hill Country Films", videos.GroupName);
            Assert.Equal(new[] { "Valley Roads" }, videos.WorkoutModels.Select(x => x.Name));
            host.Get<FiltersViewModel>().Term = "baxter";
            // A term with no video match gives NoWorkoutFound while the publisher stays selected.
            Assert.Equal(VideoWorkoutsState.NoWorkoutFound, videos.State);

            await videos.DeselectGroup.Execute();
            // Deselecting returns to the tiles from the no-result state as well.
            Assert.Equal(VideoWorkoutsState.GroupListAvailable, videos.State);
        }

        [Fact]
        public async Task TheCustomTabListsTheMembersOwnWorkoutsAndItsButtonOpensTheCreatorOrItsDownloadPage()
        {
            using var host = await WorkoutsHost.Start();
            var custom = host.Get<WorkoutsViewModel>().CustomWorkoutsViewModel;

            // Only the member's own workout is listed.
            Assert.Equal(new[] { "My Over-Unders" }, custom.Items.Select(x => x.Name));
            host.Get<FiltersViewModel>().Term = "baxter";
            Assert.Empty(custom.Items);
            Assert.Equal(0, custom.WorkoutCount);

            // Whether the creator app is installed depends on the machine, so both outcomes are
            // checked.
            var installed = host.Get<ElneTia.Interfaces.IAppLauncher>().IsWorkoutCreatorInstalled();
            Assert.Equal(installed, custom.IsWorkoutCreatorInstalled);
            var output = new System.IO.StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await custom.CreateWorkout.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            var opened = output.ToString().Trim().Substring("open: ".Length);
            // When the app is installed, its path is opened; otherwise the creator's download page
            // is opened.
            if (installed)
                Assert.EndsWith("WorkoutCreator.app", opened);
            else
                Assert.Equal("/workout-creator", new Uri(opened).AbsolutePath);
        }

        /// <summary>
        /// Resolves a WorkoutItemViewModel and points it at the listed model with the given name;
        /// Single throws if that name is missing or appears more than once.
        /// </summary>
        private static WorkoutItemViewModel Item(WorkoutsHost host, AllWorkoutsViewModel all, string name)
        {
            var item = host.Get<WorkoutItemViewModel>();
            item.Model = all.Items.Single(x => x.Name == name);
            return item;
        }
    }
}
