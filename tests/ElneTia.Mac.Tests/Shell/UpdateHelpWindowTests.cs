/*
 * Covers the update notice, the Help menu and the saved main-window frame, partly in this process
 * and partly by starting the built program as a child process. The update test points the bundle's
 * feed key at temporary appcast files and the data folder at a temporary HOME. It then starts the
 * program over that HOME and checks that the fetched installer is opened. The window test compares
 * the frame in the user defaults file across two starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using AppKit;
using CoreGraphics;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces;
using ElneTia.Mac.Tests.Regions;
using Foundation;
using Xunit;

namespace ElneTia.Mac.Tests.Shell
{
    /// <summary>
    /// Jobs 4-6: the update notice follows the feed and the next start opens the installer fetched, the Help menu opens the
    /// help centre, the window keeps its frame between starts, never below its minimum, and is centred on the first start only.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class UpdateHelpWindowTests
    {
        private readonly ShellHost _host = ShellHost.Instance;

        [Fact]
        public void The_update_notice_follows_the_feed_and_the_next_start_opens_the_installer_it_fetched()
        {
            // The stand-in's bundle reads Info.plist once; the test points its SUFeedURL at a feed file.
            var info = (Dictionary<string, string>)typeof(NSBundle).GetField("info", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(NSBundle.MainBundle);
            // Saved so that the finally block can put the real feed back for later tests.
            var feedUrl = info["SUFeedURL"];
            // Writes a one-item appcast with the given version into its own new temporary folder
            // and returns its path, which is used as the feed URL. Its enclosure names a package
            // on the running server.
            string Feed(string version)
            {
                var path = Path.Combine(Directory.CreateTempSubdirectory("elnetia-feed-").FullName, "appcast.xml");
                File.WriteAllText(path, $"<rss xmlns:sparkle=\"http://www.andymatuschak.org/xml-namespaces/sparkle\"><channel><item><title>{version}</title>" +
                    $"<enclosure url=\"{_host.Server.ClientBaseUrl}ElneTia-1.0.0.1.pkg\" sparkle:version=\"{version}\"/></item></channel></rss>");
                return path;
            }
            // The application data folder of the next start, a program of its own over this HOME.
            var home = Directory.CreateTempSubdirectory("elnetia-update-").FullName;
            // Saved so the finally block can restore the shell's own data folder.
            var data = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            try
            {
                // Whatever the update check fetches is stored under this HOME's .config, where the
                // final assertion looks for the installer.
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
                info["SUFeedURL"] = Feed("1.0.0.1");
                // A new view model starts its own check, as the later wait on IsUpdateAvailable
                // relies on.
                var same = new ShellViewModel(_host.Get<IAccessor>());
                // Same version as the program, so no update is reported; the 200 ms pause lets the
                // view model's own check finish before its flag is read.
                Assert.False(_host.Get<IAppUpdateService>().CheckForUpdates().Result);
                Thread.Sleep(200);
                Assert.False(same.IsUpdateAvailable);

                info["SUFeedURL"] = Feed("1.0.1.0");
                var newer = new ShellViewModel(_host.Get<IAccessor>());
                Within(() => newer.IsUpdateAvailable);
                _host.Shell.IsUpdateAvailable = newer.IsUpdateAvailable;
                Within(() => _host.Find("Update Available:") != null);
            }
            finally
            {
                // Restored even when an assertion fails, so later tests see the original feed,
                // data folder and no notice.
                info["SUFeedURL"] = feedUrl;
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", data);
                _host.Shell.IsUpdateAvailable = false;
            }
            // The child starts over the same HOME, finds the installer fetched above and reports
            // opening it on its output.
            var output = SignIn.SignInProgramTests.Run(home, new[] { "-TrApiBaseUrl", _host.Server.ClientBaseUrl });
            Directory.Delete(home, true);
            Assert.Contains($"open: {home}/.config/ElneTia/Installer/ElneTia-1.0.0.1.pkg", output);
        }

        [Fact]
        public void The_Help_menu_opens_the_help_centre_and_a_start_checks_the_feed_the_defaults_name()
        {
            // A server of its own, disposed when the test ends, whose base address also serves the
            // feed.
            using var server = ApiServer.ApiHost.Start();
            var home = Directory.CreateTempSubdirectory("elnetia-menu-").FullName;
            // The child answers "ok" to commands it completes; the check below counts those
            // answers.
            var output = SignIn.SignInProgramTests.Run(home, new[] { "-TrApiBaseUrl", server.ClientBaseUrl, "-SUFeedURL", server.ClientBaseUrl + "appcast.xml" },
                "wait 3", "menu ElneTia Help", "menu Quit ElneTia");
            Directory.Delete(home, true);
            // The server's feed lists the program's own version.
            Assert.Contains("no newer version than 1.0.0.1", output);
            Assert.Contains("open: https://www.training-service.example/help?utm_source=app&utm_medium=Mac", output);
            // Quit ends the program before it answers, so only "wait" and the help item answer "ok".
            Assert.Equal(2, Regex.Matches(output, "^ok$", RegexOptions.Multiline).Count);
        }

        [Fact]
        public void The_window_keeps_its_frame_and_minimum_and_is_centred_on_the_first_start_only()
        {
            // Asking for 500x400 must leave the window at least at its minimum size.
            var frame = new CGRect(40, 50, 1100, 800);
            _host.Window.SetFrame(new CGRect(40, 50, 500, 400), true);
            Assert.True(_host.Window.Frame.Width >= MainWindow.DefaultMinSize.Width && _host.Window.Frame.Height >= MainWindow.DefaultMinSize.Height);
            _host.Window.SetFrame(frame, true);
            // The next start's window registers its regions apart from the shell's.
            new RegionHost();
            // A new controller reads the frame that was set just before, because the frame is
            // saved between windows.
            Assert.Equal(frame, new MainWindowController().Window.Frame);

            // The program itself, started twice over one HOME: centred at 1024x768 first, the saved frame kept after.
            var home = Directory.CreateTempSubdirectory("elnetia-window-").FullName;
            Start(home);
            var defaults = Directory.GetFiles(home, "UserDefaults.plist", SearchOption.AllDirectories).Single();
            var key = "<key>NSWindow Frame ElneTiaMainWindow</key>\\s*<string>([^<]*)</string>";
            // The saved frame is "x y width height"; the capture group takes that string.
            var first = Regex.Match(File.ReadAllText(defaults), key).Groups[1].Value.Split(' ');
            var screen = NSScreen.MainScreen.VisibleFrame;
            // Expected first start: horizontally centred, with two thirds of the spare height
            // below the window. For example, a visible frame at Y 0 of 1440x900 gives x
            // (1440-1024)/2 = 208 and y (900-768)*2/3 = 88.
            Assert.Equal(new[] { ((screen.Width - 1024) / 2).ToString(), (screen.Y + (screen.Height - 768) * 2 / 3).ToString(), "1024", "768" }, first);
            // Only the captured value is rewritten, so the key and the rest of the file stay as
            // the program wrote them.
            File.WriteAllText(defaults, Regex.Replace(File.ReadAllText(defaults), key, m => m.Value.Replace(m.Groups[1].Value, "40 50 1100 800")));
            Start(home);
            // A second start must keep the saved frame instead of centring again.
            Assert.Equal("40 50 1100 800", Regex.Match(File.ReadAllText(defaults), key).Groups[1].Value);
        }

        /// <summary>
        /// Starts the built program over the given HOME and sends only "quit". Output and error are
        /// read asynchronously before waiting, so a full pipe cannot stall the child.
        /// </summary>
        private static void Start(string home)
        {
            var program = typeof(AppDelegate).Assembly.Location;
            var info = new ProcessStartInfo("dotnet") { WorkingDirectory = Path.GetDirectoryName(program), RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var argument in new[] { program, "-TrApiBaseUrl", "http://localhost:5080/" })
                info.ArgumentList.Add(argument);
            info.Environment["HOME"] = home;
            // Removed so the child does not inherit the test's own data folder and uses the given
            // HOME.
            info.Environment.Remove("XDG_CONFIG_HOME");
            using var process = Process.Start(info);
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            process.StandardInput.WriteLine("quit");
            // Fails if the program has not ended within 60 seconds; a non-zero exit code reports
            // both streams.
            Assert.True(process.WaitForExit(60000), "the program did not end on quit");
            Assert.True(process.ExitCode == 0, output.Result + errors.Result);
        }

        /// <summary>
        /// Sleeps between polls without running the main loop, unlike ShellHost.Within.
        /// </summary>
        private static void Within(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            while (!condition() && DateTime.UtcNow < end)
                Thread.Sleep(50);
            Assert.True(condition());
        }
    }
}
