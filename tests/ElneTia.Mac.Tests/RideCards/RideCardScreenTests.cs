/*
 * Drives the ride screens in the shared shell window the way a rider would. Each test loads a
 * workout from its detail panel, clicks real AppKit buttons found by title, and pumps the Cocoa
 * run loop with Run so bindings, region changes and timers advance. All tests share one ShellHost,
 * so the constructor signs in and routes ReactiveUI's main-thread work onto the run loop. Dispose
 * empties the ride regions, closes the player and restores the main sections before the next test.
 * Video tests write tiny MP4 files into a per-instance temp folder and read AVFoundation state
 * through reflection.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using AppKit;
using AVFoundation;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.RideCards
{
    /// <summary>
    /// Jobs 4, 6 and 7 in the program's window: "Load Workout" on the detail panel of alex (signed in and synced
    /// once in the shell host, no device paired), the cards and the ride in their regions as Bootstrapper
    /// registers them, the main loop run by the test.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class RideCardScreenTests : IDisposable
    {
        /// <summary>
        /// The process-wide host shared by the whole collection; whatever a test leaves in its
        /// regions is seen by the next one unless Dispose clears it.
        /// </summary>
        private readonly ShellHost _host;
        /// <summary>
        /// Created for each test instance and deleted with its contents in Dispose.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("elnetia-video-").FullName;

        public RideCardScreenTests()
        {
            _host = ShellHost.Instance;
            _host.SignInForRides();
            // Switched off here so rides start on Play alone; the no-power test turns it back on.
            _host.Get<IMemberService>().CurrentMember.PedalToResume = false;
            // Rx work scheduled for the main thread runs on the NSRunLoop, which only advances
            // while Run pumps it, so assertions made after Run see the bindings applied.
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new NSRunloopScheduler());
        }

        public void Dispose()
        {
            // The ride and card regions are emptied, then the player is closed and the minimized
            // tile cleared, so the next test has no ride to resume or be asked about.
            foreach (var region in new[] { RegionNames.Ride, RegionNames.RideNotification, RegionNames.Notification })
                foreach (var item in _host.Engine.ItemsInRegion(region))
                    _host.Engine.Remove(region, item);
            _host.Get<IRideService>().CloseCurrentPlayer().Wait();
            _host.Main.ViewModel.RideMinimizedViewModel = null;
            _host.Engine.ActivateRegionContainers(RegionNames.Main);
            // Run(0) lets the region activation and any queued main-thread work settle before the
            // scheduler is put back.
            Run(0);
            RxApp.MainThreadScheduler = CurrentThreadScheduler.Instance;
            Directory.Delete(_folder, true);
        }

        private static void Run(double seconds) => ShellHost.Run(seconds);

        /// <summary>
        /// Single throws unless exactly one stored workout has the name. The detail panel gets a
        /// fresh model carrying only id, name and duration, is shown in the modal region and has
        /// its Load Workout button clicked; 0.1 s of run loop lets the ride or video selection
        /// appear.
        /// </summary>
        private void Load(string name)
        {
            var workout = _host.Get<ICanQueryByLinq<Workout>>().Query().ToList().Single(x => x.Name == name);
            var detail = _host.Get<WorkoutViewModel>();
            detail.Model = new WorkoutModel { Id = workout.Id, Name = workout.Name, Duration = workout.Duration };
            // The workout's panel, as the lists open it, and its Load Workout button.
            _host.Engine.Show(RegionNames.Modal, detail);
            ((WorkoutView) View(RegionNames.Modal, detail)).SubHeader.LoadButton.PerformClick(null);
            Run(0.1);
        }

        /// <summary>
        /// Null when the region holds no item of that type, an exception when it holds more than
        /// one.
        /// </summary>
        private T Shown<T>(string region) => _host.Engine.ItemsInRegion(region).OfType<T>().SingleOrDefault();

        private NSView View(string region, object item) => _host.Get<PresentationEngine>().Get(region).GetController(item).View;

        /// <summary>
        /// Only buttons still attached to a view tree count; Single fails if the title is missing
        /// or repeated. Each click is followed by 0.1 s of run loop.
        /// </summary>
        private void Click(string region, object item, string title)
        {
            RegionHost.Find<NSButton>(View(region, item)).Single(b => b.Title == title && b.Superview != null).PerformClick(null);
            Run(0.1);
        }

        /// <summary>
        /// An MP4 file whose movie header gives the duration; nothing else in it.
        /// </summary>
        private string Movie(string name, int seconds)
        {
            var path = Path.Combine(_folder, name);
            // A 16-byte ftyp box followed by a 36-byte moov box that holds only a 28-byte mvhd, so
            // the file is exactly 52 bytes.
            var bytes = new byte[16 + 36];
            // Each box starts with its big-endian total size and then its four-letter type.
            void Box(int at, int size, string type)
            {
                BinaryPrimitives.WriteInt32BigEndian(bytes.AsSpan(at), size);
                Encoding.ASCII.GetBytes(type).CopyTo(bytes, at + 4);
            }
            Box(0, 16, "ftyp");
            Encoding.ASCII.GetBytes("isom").CopyTo(bytes, 8);
            Box(16, 36, "moov");
            Box(24, 28, "mvhd");
            // In a version 0 mvhd the timescale sits 44 bytes into this file and the duration
            // right after it; at 600 units a second, 3600 seconds is written as 2,160,000.
            BinaryPrimitives.WriteInt32BigEndian(bytes.AsSpan(44), 600);
            BinaryPrimitives.WriteInt32BigEndian(bytes.AsSpan(48), seconds * 600);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Under test the Open Video button takes its file from standard input, so the path is fed
        /// in as one line and the old reader is put back even if the click throws. Returns the ride
        /// shown afterwards, or null if there is none.
        /// </summary>
        private RideViewModel OpenVideo(string path)
        {
            var select = Shown<RideVideoSelectViewModel>(RegionNames.Ride);
            var input = Console.In;
            Console.SetIn(new StringReader(path + "\n"));
            try
            {
                Click(RegionNames.Ride, select, "Open Video");
            }
            finally
            {
                Console.SetIn(input);
            }
            return Shown<RideViewModel>(RegionNames.Ride);
        }

        /// <summary>
        /// Reads a member by name through reflection. It tries a public or non-public instance
        /// property first and falls back to a non-public instance field when the property is absent
        /// or returns null.
        /// </summary>
        private static object Internal(object o, string name) =>
            o.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.GetValue(o)
            ?? o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        [Fact]
        public async Task Notes_typed_on_a_past_ride_reach_the_server_as_Load_Workout_closes_its_panel()
        {
            // Opens a past ride's record panel in the modal region through the calendar.
            await Records.RecordHost.Select(new MacOsCalendarViewModel(_host.Get<ElneTia.IAccessor>()), 3);
            var record = Shown<WorkoutRecordViewModel>(RegionNames.Modal);
            record.Notes = "Saddle too high.";
            ((WorkoutRecordView) View(RegionNames.Modal, record)).SubHeader.MoreOptions.PerformClick(null);
            // Load Workout sits in the More Options menu, so it is searched for across the whole
            // window rather than inside the record's view.
            RegionHost.Find<NSButton>(_host.Window.ContentView).Single(x => x.Title == "Load Workout").PerformClick(null);
            // Within polls until the server's stored record carries the notes; the store's Gate
            // lock keeps the read from racing the request that writes it.
            ShellHost.Within(() =>
            {
                lock (_host.Server.Store.Gate)
                    return _host.Server.Store.WorkoutRecords.Single(x => x.Id == record.Model.Id).Notes == "Saddle too high.";
            });
            Assert.Equal("Baxter", Shown<RideViewModel>(RegionNames.Ride).WorkoutName);
            // Loading closes the record panel and leaves the modal region empty.
            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Modal));
        }

        [Fact]
        public void Without_power_the_card_shows_ignore_rides_on_and_pair_devices_closes_the_ride_for_devices()
        {
            // Pedal-to-resume has nothing to read here, so the ride runs as without it.
            _host.Get<IMemberService>().CurrentMember.PedalToResume = true;
            Load("Eclipse");
            var ride = Shown<RideViewModel>(RegionNames.Ride);
            var card = Shown<NoPowerViewModel>(RegionNames.RideNotification);
            Assert.NotNull(card);
            Click(RegionNames.RideNotification, card, "Ignore");
            Assert.Null(Shown<NoPowerViewModel>(RegionNames.RideNotification));
            // Play is toggled, then 5.2 s of run loop must leave the player running with at least
            // one second of ride time.
            ride.PlayPause.Execute(true).Subscribe();
            Run(5.2);
            Assert.True(ride.Model.Player.IsRunning);
            Assert.True(ride.Model.Player.TotalTime >= 1);

            // Closing the player before loading again makes Eclipse start fresh, so the no-power
            // card appears again.
            _host.Get<IRideService>().CloseCurrentPlayer().Wait();
            Load("Eclipse");
            card = Shown<NoPowerViewModel>(RegionNames.RideNotification);
            Click(RegionNames.RideNotification, card, "Pair Devices");
            // Pair Devices closes the ride itself, not just the card, and the Devices tab becomes
            // the only view in the main window's content.
            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Ride));
            Assert.Null(Shown<NoPowerViewModel>(RegionNames.RideNotification));
            var devices = _host.Main.TabRegion.Items.OfType<DevicesViewModel>().Single();
            Assert.Same(_host.Main.TabRegion.GetController(devices).View, _host.Main.View.ContentView.Subviews.Single());
        }

        [Fact]
        public void A_video_workout_asks_for_its_video_then_rides_with_it_in_step_with_its_volume_and_aspect()
        {
            Load("Valley Roads");
            var select = Shown<RideVideoSelectViewModel>(RegionNames.Ride);
            Assert.Equal(("Valley Roads", "https://videos.example/valley-roads.mp4"), (select.WorkoutName, select.VideoUrl));
            // The selection screen comes before any ride model exists.
            Assert.Null(_host.Get<RideModelCache>().Current);

            // With a 3600-second movie no mismatch prompt follows, as the assertions below check.
            var movie = Movie("valley.mp4", 3600);
            var ride = OpenVideo(movie);
            Run(0.1);
            Assert.Equal((RideViewMode.Video, true), (ride.Mode, ride.IsVideo));
            Assert.Null(Shown<PromptViewModel>(RegionNames.RideNotification));
            var screen = (RideShellView) View(RegionNames.Ride, ride);
            var layer = screen.VideoView.VideoPlayer;
            // The layer's AVPlayer is not public, so it is read through Internal.
            var player = (AVPlayer) Internal(layer, "Player");
            ride.VideoVolume = 0.4;
            ride.IsVideoAspectRatioWide = true;
            // Volume 0.4 reaches the AVPlayer as 0.4f, and the wide-aspect flag both sets the
            // view's Stretch and switches the layer gravity to Resize.
            Assert.Equal((0.4f, true, AVLayerVideoGravity.Resize), (player.Volume, screen.VideoView.Stretch, layer.VideoGravity));

            ride.PlayPause.Execute(true).Subscribe();
            Run(4.6);
            // A second PlayPause pauses after 4.6 s, after which the AVPlayer's rate must be 0.
            ride.PlayPause.Execute(true).Subscribe();
            var paused = ride.Model.Player.TotalTime;
            Assert.Equal(0f, Internal(player, "Rate"));
            Assert.True(paused >= 1);
            ride.PlayPause.Execute(true).Subscribe();
            Run(3.3);
            Assert.Equal(1f, Internal(player, "Rate"));
            // After resuming, the video's position is compared with the ride time taken at the
            // pause.
            Assert.Equal((double) paused, ((CoreMedia.CMTime) Internal(Internal(player, "CurrentItem"), "CurrentTime")).Seconds);

            // Closed to its tile and loaded again, the ride comes back with its video.
            screen.TitleView.CloseButton.PerformClick(null);
            // Lets the close finish before the same workout is loaded again, so the reload finds
            // the minimized ride rather than an open one.
            Run(0.1);
            Load("Valley Roads");
            var back = Shown<RideViewModel>(RegionNames.Ride);
            Assert.Equal((ride.Model, movie, RideViewMode.Video), (back.Model, back.VideoPath, back.Mode));
        }

        [Fact]
        public void A_video_of_another_length_prompts_and_change_video_goes_back_to_the_selection()
        {
            Load("Valley Roads");
            // 1800 seconds is half an hour, which the prompt message shows as 30:00.
            var ride = OpenVideo(Movie("short.mp4", 1800));
            Run(0.1);
            var prompt = Shown<PromptViewModel>(RegionNames.RideNotification);
            Assert.Equal(("Video Length Mismatch", "Ride Anyway", "Change Video"), (prompt.Title, prompt.GreenButtonText, prompt.GrayButtonText));
            Assert.Contains("30:00", prompt.Message);

            // Change Video removes the prompt and brings back the selection screen; opening
            // another file then reuses the same ride view model rather than creating a new one.
            Click(RegionNames.RideNotification, prompt, "Change Video");
            Assert.Null(Shown<PromptViewModel>(RegionNames.RideNotification));
            Assert.NotNull(Shown<RideVideoSelectViewModel>(RegionNames.Ride));
            var full = Movie("full.mp4", 3600);
            Assert.Same(ride, OpenVideo(full));
            Run(0.1);
            Assert.Equal(full, ride.VideoPath);
            // The AVPlayer's current item must now play the new file, checked through the path of
            // its asset's URL.
            var player = Internal(((RideShellView) View(RegionNames.Ride, ride)).VideoView.VideoPlayer, "Player");
            Assert.Equal(full, ((Foundation.NSUrl) Internal(Internal(Internal(player, "CurrentItem"), "Asset"), "Url")).Path);
            Assert.Null(Shown<PromptViewModel>(RegionNames.RideNotification));
        }
    }
}
