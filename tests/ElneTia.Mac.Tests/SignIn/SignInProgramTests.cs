using System.Diagnostics;
using System.IO;
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Data;
using Xunit;

namespace ElneTia.Mac.Tests.SignIn
{
    /// <summary>
    /// The built program, started as the README's start command does, signing in to the API stand-in
    /// started here, so that a test can make the member paid; the driver's commands act as a person's
    /// keys and clicks.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class SignInProgramTests
    {
        [Fact]
        public void APaidMemberSignsInSyncsAndOnTheNextStartGoesStraightToTheShell()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            var home = Directory.CreateTempSubdirectory("elnetia-signin-").FullName;

            // Return in the password field logs in: the field acts on the key's release.
            var first = Run(home, new[] { "-TrApiBaseUrl", server.ClientBaseUrl },
                "wait 1", "tree", "type #7 alex", "type #8 pedal-hard-1", "key Return", "wait 4", "tree", "click Continue", "wait 1", "tree");
            var screens = first.Split("window MainWindow");
            Assert.Contains("title=\"Log In\"", screens[1]);
            Assert.Contains("TextBlock value=\"Welcome alex\"", screens[2]);
            Assert.Contains("TextBlock value=\"Getting Started\"", screens[2]);
            Assert.Contains("DefaultButton title=\"Continue\"", screens[2]);
            Assert.DoesNotContain("Continue\" [disabled]", screens[2]);
            Assert.Contains("MainNavigationButton title=\"Calendar\"", screens[3]);
            Assert.Contains("CalendarView", screens[3]);
            // The program's own database file, opened here between the runs (Close keeps the folder).
            var db = new TestDatabase(folder: Path.Combine(home, ".config", "ElneTia"));
            Assert.Equal(new[] { 1, 4 }, db.Get<ICanQueryByLinq<MemberWorkout>>().Query().ToArray().Select(x => x.WorkoutId).OrderBy(x => x));
            Assert.Contains(db.Get<ICanQueryByLinq<Workout>>().Query().ToArray(), x => x.Id == 14);
            db.Close();

            // Between the runs the member drops a favourite elsewhere; coming back to the app syncs it.
            lock (server.Store.Gate)
            {
                server.Store.Touch(server.Store.Favorites.Single(x => x.MemberId == 1001 && x.WorkoutId == 4), true);
            }
            // A team's name: picking the team rebuilds the tiles, taking the clicked one out of the window before the mouse up.
            var again = Run(home, new[] { "-TrApiBaseUrl", server.ClientBaseUrl },
                "wait 4", "tree", "click Workouts", "click Team Workouts", "wait 1", "click Riverside Riders", "wait 1", "tree");
            Assert.DoesNotContain("LoginMainContentView", again);
            Assert.Contains("MainNavigationButton title=\"Calendar\"", again);
            Assert.Contains("NavigateBackButton title=\"Riverside Riders\"", again);
            Assert.Contains("drawn=\"Team Tuesday Tempo\"", again);
            db = new TestDatabase(folder: Path.Combine(home, ".config", "ElneTia"));
            Assert.Equal(new[] { 1 }, db.Get<ICanQueryByLinq<MemberWorkout>>().Query().ToArray().Select(x => x.WorkoutId));
            db.Close();
            Directory.Delete(home, true);
        }

        [Fact]
        public void WithNoServerToReachTheLoginScreenSaysSo()
        {
            // An address of the API stand-in's after it has stopped: nothing answers there.
            string url;
            using (var server = ApiServer.ApiHost.Start())
                url = server.ClientBaseUrl;
            var home = Directory.CreateTempSubdirectory("elnetia-signin-").FullName;
            var output = Run(home, new[] { "-TrApiBaseUrl", url }, "wait 2", "tree");
            Assert.Contains("drawn=\"No internet connection detected, please connect to the internet.\"", output);
            Directory.Delete(home, true);
        }

        /// <summary>The program's output, from its start with the arguments and HOME to its end on the commands and "quit".</summary>
        internal static string Run(string home, string[] arguments, params string[] commands)
        {
            var program = typeof(AppDelegate).Assembly.Location;
            var info = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = Path.GetDirectoryName(program),
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            foreach (var argument in arguments.Prepend(program))
                info.ArgumentList.Add(argument);
            info.Environment["HOME"] = home;
            info.Environment.Remove("XDG_CONFIG_HOME");

            using var process = Process.Start(info);
            var errors = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("quit");
            Assert.True(process.WaitForExit(60000), "the program did not end on quit");
            Assert.True(process.ExitCode == 0, output.Result + errors.Result);
            return output.Result;
        }
    }
}
