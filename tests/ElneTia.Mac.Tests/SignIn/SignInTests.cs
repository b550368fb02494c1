/*
 * Drives the desktop client's sign-in and first sync end to end, against an API server started
 * in-process for each test. SignInHost resolves the program's services and records which screens
 * were shown and activated. A test sets the member's billing state on the server, builds a host on
 * the server's base URL and logs in through LoginViewModel. It then waits for the SyncViewModel to
 * report IsComplete and reads the local tables through Rows. One test shares a data folder between
 * two hosts to cover a restart, and another points the client at a port with no listener to get a
 * connection failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Client.EventHandlers;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.SignIn
{
    /// <summary>
    /// Sign-in and the first sync through the program's view models and services, against the API stand-in
    /// started in-process. One at a time: the link test reads standard output.
    /// </summary>
    [Collection(nameof(SignInTests))]
    [CollectionDefinition(nameof(SignInTests), DisableParallelization = true)]
    public class SignInTests
    {
        [Fact]
        public async Task APaidMemberSignsInSyncsAndContinuesToTheShell()
        {
            // Disposing the server at the end of the test lets the next test start from the
            // server's seed, because each test starts its own server.
            using var server = ApiServer.ApiHost.Start();
            // Billing is set before the host is made, so the login's paid check sees it. Without
            // it the login shows the renew link, as it does for the unpaid login in the failure
            // test.
            server.Billing.SetPaid("alex", true);
            using var host = new SignInHost(server.ClientBaseUrl);

            // LogIn awaits the Login command, so the flags, the current member and the stored
            // account are settled before the assertions read them.
            var login = await LogIn(host, "alex", "pedal-hard-1");

            Assert.False(login.ShowInvalidUsernamePassword || login.ShowRenewLink || login.ShowErrorLink);
            Assert.Equal(1001, host.Get<IMemberService>().CurrentMember.Id);
            Assert.Equal("alex", host.Get<IAccountStore>().Account.Username);
            // Assert.Single fails if the login showed anything besides the sync screen, or showed
            // nothing.
            var (region, item) = Assert.Single(host.Screens.Shown);
            Assert.Equal(RegionNames.ShellContent, region);
            var sync = Assert.IsType<SyncViewModel>(item);
            Assert.Equal("alex", sync.Username);

            // Replay starts recording at Connect, before the sync is awaited, so messages
            // published while it runs are kept. Take then replays them at once and adds anything
            // else that arrives within 200 ms.
            var messages = sync.WhenAnyValue(x => x.ProgressMessage).Where(x => x != null).Replay();
            using (messages.Connect())
            {
                await Complete(sync);
                Assert.Contains("Synchronizing your calendar...", await messages.Take(TimeSpan.FromMilliseconds(200)).ToList());
            }
            // CanExecute is read as its first value, after the sync has completed.
            Assert.True(await sync.Dismiss.CanExecute.FirstAsync());
            // The welcome shows the member's picture, fetched from its avatar address into the file store.
            for (var i = 0; i < 100 && sync.Avatar == null; i++)
                await Task.Delay(20);
            // The avatar arrives after completion, so the loop above polls up to 100 times at 20
            // ms, about two seconds, before the stored bytes are read.
            Assert.NotEmpty(host.Get<IFileStore>().ReadArray(sync.Avatar));
            await sync.Dismiss.Execute();
            // Dismissing is the only step in this test that activates a region, so Main must be
            // the single entry.
            Assert.Equal(new[] { RegionNames.Main }, host.Screens.Activated);

            // The member's library, custom and team workouts, favourites, teams, plans and calendar.
            var workouts = Rows<Workout>(host);
            // Workout 14 must come through as a custom workout owned by member 1001, alongside at
            // least one video and at least 12 workouts in all.
            Assert.Contains(workouts, x => x.Id == 14 && x.IsCustom && x.MemberId == 1001);
            Assert.Contains(workouts, x => x.IsVideo);
            Assert.True(workouts.Length >= 12);
            Assert.NotEmpty(Rows<WorkoutTag>(host));
            Assert.NotEmpty(Rows<WorkoutWorkoutTag>(host));
            // Favourites are the MemberWorkout rows flagged IsFavorite. Sorting the ids makes the
            // check independent of row order, and it expects workouts 1 and 4.
            Assert.Equal(new[] { 1, 4 }, Rows<MemberWorkout>(host).Where(x => x.IsFavorite).Select(x => x.WorkoutId).OrderBy(x => x));
            Assert.Contains(Rows<Team>(host), x => x.Id == 1 && x.Name == "Riverside Riders");
            Assert.Equal(new[] { 1 }, Rows<TeamMember>(host).Select(x => x.TeamId));
            Assert.Contains(Rows<TeamWorkout>(host), x => x.TeamId == 1);
            Assert.Equal(6, Rows<PlanCategory>(host).Length);
            Assert.Equal(8, Rows<Plan>(host).Length);
            Assert.NotEmpty(Rows<PlanWeek>(host));
            Assert.NotEmpty(Rows<PlanWorkout>(host));
            // DateTime.Today is local midnight and the comparison is strict, so only an activity
            // dated after today counts.
            Assert.Contains(Rows<PlannedActivity>(host), x => x.MemberId == 1001 && x.Date > DateTime.Today);
            Assert.NotEmpty(Rows<Annotation>(host));
            Assert.Equal(2, Rows<WorkoutRecord>(host).Length);
        }

        [Fact]
        public async Task EveryPlanWorkoutIsInTheLibraryOfAMemberWithoutCustomWorkouts()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("sam", true);
            using var host = new SignInHost(server.ClientBaseUrl);
            await LogIn(host, "sam", "spin-easy-2");
            // The single shown item is cast to the sync screen; a different screen throws before
            // the sync is awaited.
            await Complete((SyncViewModel) host.Screens.Shown.Single().Item);

            // A plan's tile opens its workout from the member's library.
            var library = Rows<Workout>(host).Select(x => x.Id).ToArray();
            // Each plan workout's WorkoutId must be among the synced workout ids.
            Assert.All(Rows<PlanWorkout>(host), x => Assert.Contains(x.WorkoutId, library));
        }

        [Fact]
        public async Task AfterARestartTheMemberIsSignedInAndSyncedWhenTheAppBecomesActive()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            // A GUID in "N" format gives a new folder name on each run. Both hosts use this
            // folder, so the second one reads what the first one stored.
            var folder = Path.Combine(Path.GetTempPath(), "elnetia-signin-" + Guid.NewGuid().ToString("N"));
            using (var first = new SignInHost(server.ClientBaseUrl, folder))
            {
                await LogIn(first, "alex", "pedal-hard-1");
                await Complete((SyncViewModel) first.Screens.Shown.Single().Item);
            }
            // Changes to the server's store are made while holding its Gate.
            lock (server.Store.Gate)
            {
                // This change to the favourite for workout 4 must reach the client on the
                // foreground sync, after which one member-workout row is expected, for workout 1.
                server.Store.Touch(server.Store.Favorites.Single(x => x.MemberId == 1001 && x.WorkoutId == 4), true);
            }

            using (var again = new SignInHost(server.ClientBaseUrl, folder))
            {
                // The second host finds the member already signed in from the shared folder,
                // without a login call.
                Assert.Equal("alex", again.Get<IMemberService>().CurrentMember.Username);
                // The handler is called directly; the sync it starts is not awaited here, hence
                // the polling below.
                again.Get<SyncMemberOnAppEnteredForegroundEventHandler>().OnAppEnteredForeground();

                // Polls every 50 ms, for up to 20 seconds, until exactly one member-workout row is
                // left. If the deadline passes, the assertion reports the rows as they stand.
                var deadline = DateTime.UtcNow.AddSeconds(20);
                while (Rows<MemberWorkout>(again).Length != 1 && DateTime.UtcNow < deadline)
                {
                    await Task.Delay(50);
                }
                Assert.Equal(new[] { 1 }, Rows<MemberWorkout>(again).Select(x => x.WorkoutId));
                // Syncs run one at a time, so this one starts after the foreground sync has ended.
                await again.Get<ISynchronizationService>().SynchronizeAsync();
            }
            // Deleted recursively, and only after the second host is disposed.
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task AWrongPasswordAnUnpaidMemberAndNoServerEachLeaveTheMemberSignedOut()
        {
            using var server = ApiServer.ApiHost.Start();
            using (var host = new SignInHost(server.ClientBaseUrl))
            {
                // A wrong password leaves the Login command enabled, so the member can try again.
                var wrong = await LogIn(host, "alex", "pedal-soft");
                Assert.True(wrong.ShowInvalidUsernamePassword);
                Assert.False(wrong.ShowRenewLink || wrong.ShowErrorLink);
                Assert.True(await wrong.Login.CanExecute.FirstAsync());

                // The same host logs in a second member, who was never made paid here, so the
                // renew link shows.
                var unpaid = await LogIn(host, "sam", "spin-easy-2");
                Assert.True(unpaid.ShowRenewLink);
                Assert.False(unpaid.ShowInvalidUsernamePassword || unpaid.ShowErrorLink);

                // Neither failed login leaves a member, a stored account or a shown screen behind.
                Assert.Null(host.Get<IMemberService>().CurrentMember);
                Assert.Null(host.Get<IAccountStore>().Account);
                Assert.Empty(host.Screens.Shown);
            }

            // FreePort returns a port that had no listener a moment ago, so the connection fails
            // and the error link shows.
            using (var host = new SignInHost($"http://localhost:{FreePort()}/"))
            {
                var down = await LogIn(host, "alex", "pedal-hard-1");
                Assert.True(down.ShowErrorLink);
                Assert.False(down.ShowInvalidUsernamePassword || down.ShowRenewLink);
                Assert.Null(host.Get<IMemberService>().CurrentMember);
                Assert.Empty(host.Screens.Shown);
            }
        }

        [Fact]
        public async Task TheLoginLinksOpenTheirWebPages()
        {
            // No server is started; the commands are judged only by what they write to standard
            // output.
            using var host = new SignInHost("http://localhost:1/");
            var login = host.Get<LoginViewModel>();
            var output = new StringWriter();
            // Console.Out is process-wide. It is saved here and put back in finally, so a failing
            // command cannot leave later output going to the StringWriter.
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                await login.ViewForgotUsername.Execute();
                await login.ViewResetPassword.Execute();
                await login.ViewRenew.Execute();
                await login.ViewSignUp.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each command writes one line, "open: " followed by the address, so splitting on '\n'
            // with empty entries removed leaves one entry per command, in the order they ran.
            var opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "forgot-username", "reset-password", "renew", "signup" },
                opened.Select(x => new Uri(x.Substring("open: ".Length)).AbsolutePath.Trim('/')));
            // Trim removes a trailing '\r' or spaces before the suffix check on the query.
            Assert.All(opened, x => Assert.EndsWith("utm_medium=Mac", x.Trim()));
        }

        /// <summary>
        /// Fills the credentials on the host's LoginViewModel and awaits Login. It returns the view
        /// model so the caller can read the error and link flags.
        /// </summary>
        private static async Task<LoginViewModel> LogIn(SignInHost host, string username, string password)
        {
            var login = host.Get<LoginViewModel>();
            login.Username = username;
            login.Password = password;
            await login.Login.Execute();
            return login;
        }

        /// <summary>
        /// WhenAnyValue emits the current value first, so a sync that has already completed
        /// resolves at once. Otherwise this throws TimeoutException after 30 seconds.
        /// </summary>
        private static Task Complete(SyncViewModel sync) =>
            sync.WhenAnyValue(x => x.IsComplete).Where(x => x).FirstAsync().Timeout(TimeSpan.FromSeconds(30)).ToTask();

        /// <summary>
        /// The query is turned into an array, so the snapshot does not change when a later sync
        /// writes to the table.
        /// </summary>
        private static T[] Rows<T>(SignInHost host) => host.Get<ICanQueryByLinq<T>>().Query().ToArray();

        /// <summary>
        /// Binding to port 0 on loopback lets the system pick a free port. Stopping the listener
        /// releases it, so nothing is listening on the returned port unless another process takes
        /// it meanwhile.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
