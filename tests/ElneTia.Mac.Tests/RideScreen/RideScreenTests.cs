/*
 * Opens the ride screen in the shared ShellHost window and checks its AppKit views against
 * RideViewModel. Open has the player factory create the chosen workout, gives a new view model the
 * cached model, shows it in the ride region and runs the main loop so the views get built. Most
 * tests then click real buttons and run the loop again through Run, Click or Tick; OpenClocked
 * swaps in a HistoricalScheduler that only Tick advances. The constructor puts the main-thread
 * scheduler on the run loop, and Dispose closes every ride, restores the scheduler provider and
 * the main scheduler, and brings the main content back.
 */
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using AppKit;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Services;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.Views;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.RideScreen
{
    /// <summary>
    /// Jobs 5-7 of the ride issue on screen: the ride screen in the program's window (RideViewModel in the
    /// ride region as Bootstrapper registers it) for a workout of alex, signed in and synced once in the
    /// shell host. The main thread's scheduler is the program's, so the controllers' throttles and the
    /// player's clock wait for the main loop, which the test runs; OpenClocked puts a ride's clock on a test scheduler.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class RideScreenTests : IDisposable
    {
        /// <summary>
        /// Static, so the query in the constructor runs only for the first test of the process;
        /// zero means no workout has been chosen yet.
        /// </summary>
        private static int _workoutId;
        private readonly ShellHost _host;
        /// <summary>
        /// The provider registered before any test swaps it. Dispose registers it back after
        /// OpenClocked has replaced it.
        /// </summary>
        private readonly ISchedulerProvider _schedulers;
        /// <summary>
        /// Starts at the current time and moves only when Tick advances it, so a clocked ride
        /// counts exactly the seconds ticked.
        /// </summary>
        private readonly HistoricalScheduler _clock = new HistoricalScheduler(DateTimeOffset.Now);

        public RideScreenTests()
        {
            _host = ShellHost.Instance;
            _host.SignInForRides();
            if (_workoutId == 0)
            {
                // Ids of workouts with at least one interval. The first workout among them is the
                // one every Open in this class plays.
                var withIntervals = _host.Get<ICanQueryByLinq<WorkoutInterval>>().Query().ToList().Select(x => x.WorkoutId).ToList();
                _workoutId = _host.Get<ICanQueryByLinq<Workout>>().Query().ToList().First(x => withIntervals.Contains(x.Id)).Id;
            }
            // Replaced for each test and reset in Dispose, so later classes in the collection find
            // CurrentThreadScheduler again.
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new NSRunloopScheduler());
            // Read after sign-in so that Dispose can put this provider back.
            _schedulers = _host.Get<ISchedulerProvider>();
        }

        public void Dispose()
        {
            // xunit may dispose on another thread (after work the test left to the main loop); it plays the main thread now.
            NSApplication.Init();
            CloseAll();
            // OpenClocked registers a test scheduler provider in the shared container; registering
            // the saved provider undoes that for the next test.
            _host.IoC.Register(_schedulers);
            RxApp.MainThreadScheduler = CurrentThreadScheduler.Instance;
        }

        private void CloseAll()
        {
            // Removing each ride view model takes its screen down. The current player is then
            // closed and waited on, so no ride clock from this test keeps running into the next.
            foreach (var item in _host.Engine.ItemsInRegion(RegionNames.Ride))
                _host.Engine.Remove(RegionNames.Ride, item);
            _host.Get<IRideService>().CloseCurrentPlayer().Wait();
            // Minimal mode shrinks the shell and a closed started ride leaves a tile. Both are
            // reset so the next test starts from the full window with no tile.
            _host.Shell.IsMinimal = false;
            _host.Main.ViewModel.RideMinimizedViewModel = null;
            // As the main window does once no ride is left: the main content comes back.
            _host.Engine.ActivateRegionContainers(RegionNames.Main);
            Run(0);
        }

        private static void Run(double seconds) => ShellHost.Run(seconds);

        /// <summary>
        /// Makes a ride for _workoutId in the given mode. It returns the view model once the screen
        /// has had 0.2 s of main loop to build.
        /// </summary>
        private RideViewModel Open(RideViewMode mode, Action<RideViewModel> set = null)
        {
            // No trainer is paired here: with pedal-to-play the clock would stop for want of pedalling
            // (a saved ride's sync brings the member's own setting back).
            _host.Get<IMemberService>().CurrentMember.PedalToResume = false;
            // Create is called for its effect on RideModelCache, whose Current the view model
            // takes next; its return value is not used.
            _host.Get<IWorkoutPlayerFactory>().Create(_workoutId);
            var ride = _host.Get<RideViewModel>();
            ride.Model = _host.Get<RideModelCache>().Current;
            // set runs before Mode is assigned and the view is shown, so the values it puts on the
            // view model are there when the screen first binds.
            set?.Invoke(ride);
            ride.Mode = mode;
            _host.Engine.Show(RegionNames.Ride, ride);
            Run(0.2);
            return ride;
        }

        /// <summary>
        /// A ride whose clock is a test scheduler that Tick moves.
        /// </summary>
        private RideViewModel OpenClocked()
        {
            // Registered before Open, so the player and view model resolved there take this
            // provider, whose schedulers run on _clock.
            _host.IoC.Register<ISchedulerProvider>(new ElneTia.Mac.Tests.Ride.RideHost.TestSchedulers(_clock));
            return Open(RideViewMode.Window);
        }

        private void Tick(int seconds)
        {
            // Moves the ride clock, then gives the main loop 0.1 s so that work queued by the
            // ticks runs on the main thread.
            _clock.AdvanceBy(TimeSpan.FromSeconds(seconds));
            Run(0.1);
        }

        private static void Click(NSView view, string title)
        {
            // Buttons detached from the view tree are skipped. Single throws if two attached
            // buttons share the title.
            RegionHost.Find<NSButton>(view).Single(b => b.Title == title && b.Superview != null).PerformClick(null);
            Run(0.1);
        }

        /// <summary>
        /// Finds the view that the ride-notification region's controller made for the given card
        /// view model.
        /// </summary>
        private NSView Card(object item) => _host.Get<PresentationEngine>().Get(RegionNames.RideNotification).GetController(item).View;

        private RideShellView Screen(RideViewModel ride) => (RideShellView)_host.Get<PresentationEngine>().Get(RegionNames.Ride).GetController(ride).View;

        /// <summary>
        /// True only if the view and every ancestor up to a RideShellView are visible and attached.
        /// A view outside any RideShellView reaches a null superview and gives false.
        /// </summary>
        private static bool Shown(NSView view) => !view.Hidden && view.Superview != null && (view.Superview is RideShellView || Shown(view.Superview));

        [Fact]
        public void Window_mode_shows_the_name_the_numbers_and_the_graph()
        {
            // The heart rate is set before the screen binds, so the test reads the bound text
            // without a sensor.
            var ride = Open(RideViewMode.Window, r => r.CurrentHeartRateFormatted = "142");
            var screen = Screen(ride);

            Assert.Equal(ride.WorkoutName, screen.TitleView.Name);
            Assert.True(Shown(screen.FullView.DataView.HeartRateView));
            Assert.Equal("142", screen.FullView.DataView.HeartRateView.StringValue);
            Assert.Equal(ride.TotalTimeFormatted, screen.FullView.DataView.TotalTimeView.StringValue);
            Assert.Same(ride.PlotViewModel.PlotModel, screen.FullView.PlotView.Model);
            Assert.True(Shown(screen.FullView.DataView.PlayPauseOverlay.PlayButton));
            // In window mode the minimal strip is not in the view tree and the shell stays
            // full-size.
            Assert.Null(screen.MinimalView.Superview);
            Assert.False(_host.Shell.IsMinimal);
        }

        [Fact]
        public void Save_on_the_end_card_closes_the_ride_screen()
        {
            var ride = Open(RideViewMode.Window);
            ride.PlayPause.Execute(true).Subscribe();
            // The clock runs on the main loop here, so the ride only moves while Run spins it.
            Run(5);
            ride.EndWorkout.Execute().Subscribe();
            Run(0.5);
            var card = _host.Engine.ItemsInRegion(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Last();
            var save = ((NotificationWorkoutEndView)_host.Get<PresentationEngine>().Get(RegionNames.RideNotification).GetController(card).View).SaveButton;
            // The save button gets a mouse down and then a mouse up, as a rider's click would
            // send.
            save.MouseDown(null);
            save.MouseUp(null);
            // Saving finishes later. The loop spins for at most 80 × 0.1 s = 8 s and stops as soon
            // as the ride region is empty.
            for (var i = 0; i < 80 && _host.Engine.ItemsInRegion(RegionNames.Ride).Any(); i++)
                Run(0.1);
            Assert.Null(_host.Get<RideModelCache>().Current);
            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Ride));
        }

        [Fact]
        public void Minimal_mode_is_the_strip_with_both_graphs()
        {
            var ride = Open(RideViewMode.Minimal, r => r.CurrentCadenceFormatted = "91");
            var screen = Screen(ride);

            Assert.True(_host.Shell.IsMinimal);
            Assert.True(screen.TitleView.IsSlim);
            // Minimal mode takes the full view out of the tree, shrinks the shell and slims the
            // title bar.
            Assert.Null(screen.FullView.Superview);
            Assert.True(Shown(screen.MinimalView.DataView.CadenceView));
            Assert.Equal("91", screen.MinimalView.DataView.CadenceView.StringValue);
            Assert.False(screen.ControlView.CloseButton.Hidden);

            // From minimal mode the window-mode button is expected to switch to Full, not Window,
            // and to bring the full view back.
            screen.ControlView.ModeControls.WindowModeButton.PerformClick(null);
            Assert.Equal(RideViewMode.Full, ride.Mode);
            Assert.False(_host.Shell.IsMinimal);
            Assert.NotNull(screen.FullView.Superview);
        }

        [Fact]
        public void A_video_workout_rides_in_video_mode_and_text_overlay_mode_opens_its_windows()
        {
            var video = System.IO.Path.Combine(AppContext.BaseDirectory, "ride.mp4");
            // Written to the test output folder so that VideoPath names a file that exists.
            System.IO.File.WriteAllBytes(video, new byte[16]);
            var ride = Open(RideViewMode.Video, r => { r.IsVideo = true; r.VideoPath = video; });
            var screen = Screen(ride);

            Assert.True(Shown(screen.VideoView));
            Assert.NotNull(screen.VideoView.VideoPlayer);
            Assert.True(Shown(screen.MinimalView));
            Assert.False(screen.ControlView.VideoPlayerControls.Hidden);
            Assert.False(screen.ControlView.ModeControls.VideoModeButton.Hidden);

            // Text-overlay mode moves the ride into child windows of the main window and takes the
            // video view off the screen. Switching to minimal then closes the text window.
            ride.Mode = RideViewMode.TextOverlay;
            ride.TextViewModel.Text = "Spin up";
            Run(0.1);
            var windows = _host.Window.ChildWindows;
            Assert.Equal("Spin up", windows.OfType<TextOverlayWindow>().Single().Text);
            Assert.Single(windows.OfType<RideIntervalSummaryWindow>());
            Assert.Null(screen.VideoView.Superview);

            ride.Mode = RideViewMode.Minimal;
            Assert.Empty(_host.Window.ChildWindows.OfType<TextOverlayWindow>());
        }

        [Fact]
        public void The_intensity_buttons_step_the_intensity_by_one_percent()
        {
            var ride = Open(RideViewMode.Window);
            var stepper = Screen(ride).ControlView.IntensityStepper;

            // Intensity starts at 100 and each press moves it by one: two ups give 102, which the
            // player also takes, and one down gives 101.
            Assert.Equal(100, stepper.Value);
            stepper.IncreaseButton.PerformClick(null);
            stepper.IncreaseButton.PerformClick(null);
            Assert.Equal(102, ride.Intensity);
            Assert.Equal(102, ride.Model.Player.Intensity);
            stepper.DecreaseButton.PerformClick(null);
            Assert.Equal(101, ride.Intensity);

            // Once changes are disallowed, the decrease button is disabled.
            ride.IsChangingIntensityAllowed = false;
            Assert.False(stepper.DecreaseButton.Enabled);
        }

        [Fact]
        public void Closing_a_started_ride_leaves_its_tile_whose_x_ends_it()
        {
            var ride = Open(RideViewMode.Window);
            ride.Model.Player.Play();
            // The player must be running when the screen is closed; a ride closed before it starts
            // leaves no tile.
            Run(4.5);
            Assert.True(ride.Model.Player.IsRunning);
            Screen(ride).TitleView.CloseButton.PerformClick(null);
            Run(0.1);

            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Ride));
            // Closing pauses the player, and the tile shows the ride's name, time and plot series.
            // 00:00 would mean the time never moved.
            Assert.False(ride.Model.Player.IsRunning);
            var tile = _host.Main.View.RideMinimizedView;
            Assert.False(tile.Hidden);
            Assert.Equal(ride.WorkoutName, tile.Button.Name.StringValue);
            Assert.Equal(ride.TotalTimeFormatted, tile.Button.Time.StringValue);
            Assert.NotEqual("00:00", tile.Button.Time.StringValue);
            Assert.Equal(ride.PlotViewModel.PlotModel.Series.Count, tile.Button.PlotModel.Series.Count);

            // The mouse-enter comes first, as a hover would, before the tile's close button is
            // clicked. Ending the ride there hides the tile and clears the cache.
            tile.Button.MouseEntered(new NSEvent());
            tile.Button.CloseButton.PerformClick(null);
            Run(0.1);
            Assert.True(tile.Hidden);
            Assert.Null(_host.Get<RideModelCache>().Current);
            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Ride));
        }

        [Fact]
        public void Return_to_workout_brings_back_a_live_ride_that_resumes_and_saves()
        {
            var ride = OpenClocked();
            Screen(ride).FullView.DataView.PlayPauseOverlay.PlayButton.PerformClick(null);
            // 20 counted seconds after the 3 s lead-in. After resuming, another 10 give 00:30, and
            // the saved record has 30 seconds and 30 data points.
            Tick(3 + 20);
            Screen(ride).TitleView.CloseButton.PerformClick(null);
            Run(0.1);
            var tile = _host.Main.View.RideMinimizedView;
            tile.Button.MouseEntered(new NSEvent());
            tile.Button.ResumeButton.PerformClick(null);
            Run(0.1);

            Assert.True(tile.Hidden);
            var back = _host.Engine.ItemsInRegion(RegionNames.Ride).OfType<RideViewModel>().Single();
            // The view model in the region is a new one but carries the same model, so the ride
            // goes on from where it stopped.
            Assert.Same(ride.Model, back.Model);
            var data = Screen(back).FullView.DataView;
            data.PlayPauseOverlay.ResumeButton.PerformClick(null);
            Tick(3 + 10);
            Assert.Equal("00:30", data.TotalTimeView.StringValue);

            data.PlayPauseOverlay.PauseButton.PerformClick(null);
            data.PlayPauseOverlay.EndButton.PerformClick(null);
            Run(0.1);
            Click(Card(_host.Engine.ItemsInRegion(RegionNames.RideNotification).OfType<WorkoutEndViewModel>().Single()), "Save");
            // Waits for at most 8 s of main loop for the server to hold a 30-second record of the
            // workout, then checks both the server and the local store.
            for (var i = 0; i < 80 && !_host.Server.Store.WorkoutRecords.Any(x => x.WorkoutId == _workoutId && x.DurationSeconds == 30); i++)
                Run(0.1);
            Assert.Contains(_host.Server.Store.WorkoutRecords, x => x.WorkoutId == _workoutId && x.DurationSeconds == 30 && x.Data.Count == 30);
            Assert.Contains(_host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList(), x => x.WorkoutId == _workoutId && x.Duration == TimeSpan.FromSeconds(30));
        }

        [Fact]
        public void The_rewind_button_hides_while_its_card_asks_and_shows_again_after_cancel()
        {
            var ride = OpenClocked();
            ride.PlayPause.Execute(true).Subscribe();
            // 20 counted seconds, then 2 more while the rewind card asks. Cancel keeps the ride,
            // so its total time is 20 + 2 = 22.
            Tick(3 + 20);
            var rewind = Screen(ride).FullView.PlotView.RewindButton;
            Assert.False(rewind.Hidden);

            rewind.PerformClick(null);
            Run(0.1);
            Tick(2);
            // The button stays hidden while the data-loss warning card is up and shows again once
            // the card is cancelled.
            Assert.True(rewind.Hidden);
            Click(Card(_host.Engine.ItemsInRegion(RegionNames.RideNotification).OfType<WorkoutDataLossWarningViewModel>().Single()), "Cancel");
            Assert.False(rewind.Hidden);
            Assert.Equal(22, ride.Model.Player.TotalTime);
        }

        [Fact]
        public void A_ride_closed_before_it_starts_leaves_no_tile()
        {
            var ride = Open(RideViewMode.Window);
            Screen(ride).TitleView.CloseButton.PerformClick(null);
            Run(0.1);

            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Ride));
            // A ride that never started is dropped outright, with no tile and no cached model.
            Assert.True(_host.Main.View.RideMinimizedView.Hidden);
            Assert.Null(_host.Get<RideModelCache>().Current);
        }

        [Fact]
        public void The_connected_devices_button_leads_to_devices()
        {
            var ride = Open(RideViewMode.Window);
            Screen(ride).ControlView.ConnectedDevices.PerformClick(null);
            Run(0.1);

            // The ride screen leaves the ride region, and the devices view becomes the only
            // subview of the main content.
            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Ride));
            var devices = _host.Main.TabRegion.Items.OfType<DevicesViewModel>().Single();
            Assert.Same(_host.Main.TabRegion.GetController(devices).View, _host.Main.View.ContentView.Subviews.Single());
        }

        [Fact]
        public void A_resized_stats_panel_is_remembered_for_the_next_ride()
        {
            var full = Screen(Open(RideViewMode.Window)).FullView;
            // The handle keeps between 266 and 320 points from the top in a window of no height.
            var start = full.ResizeHandlePosition;
            // Moves 30 points toward the middle of the range so the end stays inside it: a start
            // of 320 gives 290, and a start of 266 gives 296.
            var end = start > 293 ? start - 30 : start + 30;
            // Drag reports end − start as its DeltaY, so the handle should end exactly at end.
            full.ResizeHandle.MouseDragged(new Drag(end - start));
            full.ResizeHandle.MouseUp(new NSEvent());
            Assert.Equal(end, full.ResizeHandlePosition);

            // The next ride, opened after the old one is closed, starts from the remembered height
            // on both the view model and the handle.
            CloseAll();
            var next = Open(RideViewMode.Window);
            Assert.Equal(end, next.NewRideStatsPanelHeight);
            Assert.Equal(end, Screen(next).FullView.ResizeHandlePosition);
        }

        [Fact]
        public void The_warm_up_is_extended_from_its_options_and_undone()
        {
            var ride = Open(RideViewMode.Window);
            var full = Screen(ride).FullView;
            // The extend button is visible when the ride opens, which is during the warm-up.
            Assert.False(full.ExtendIntervalButton.Hidden);

            full.ExtendIntervalButton.PerformClick(null);
            Run(0.1);
            Assert.False(full.ExtendIntervalOptions.Hidden);
            full.ExtendIntervalOptions.Extend5MinutesButton.PerformClick(null);
            Run(0.1);
            // Five minutes is 300 s of extension on the player. The undo bar names it, and undo
            // sets the extension back to 0.
            Assert.Equal(300, ride.Model.Player.Extension);
            Assert.True(full.ExtendIntervalOptions.Hidden);
            Assert.False(full.ExtendIntervalUndo.Hidden);
            Assert.Equal(("+5 Minutes", "added to Warmup"), (full.ExtendIntervalUndo.DurationTextBlock.StringValue, full.ExtendIntervalUndo.LabelTextBlock.StringValue));

            full.ExtendIntervalUndo.Button.PerformClick(null);
            Run(0.1);
            Assert.Equal(0, ride.Model.Player.Extension);
            Assert.True(full.ExtendIntervalUndo.Hidden);
        }

        [Fact]
        public void The_last_interval_summary_slides_in()
        {
            var ride = Open(RideViewMode.Window);
            var summary = Screen(ride).FullView.IntervalSummaryView;
            // Setting Data brings the summary in, and 0.7 s of main loop gives it time to appear.
            ride.LastIntervalSummaryViewModel.Data = new IntervalSummaryModel { Name = "Warm Up", Duration = TimeSpan.FromMinutes(5), AveragePower = 150, TargetPower = 140 };
            Run(0.7);

            Assert.False(summary.Hidden);
            Assert.Equal("Warm Up", summary.NameText.StringValue);
            // The five-minute duration is shown as 5:00.
            Assert.Equal("5:00", summary.TimeText.StringValue);
        }

        [Fact]
        public void The_mac_is_kept_awake_while_the_clock_runs()
        {
            var ride = Open(RideViewMode.Window);
            var listener = _host.Get<SleepRideListener>();
            // The listener keeps its sleep assertion in a private field that is read by
            // reflection; null means no assertion is held.
            var assertion = typeof(SleepRideListener).GetField("_assertionID", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Null(assertion.GetValue(listener));

            ride.Model.Player.Play();
            // 3.5 s of main loop gets the player running and the assertion taken. Pausing then
            // releases it within 0.1 s of loop.
            Run(3.5);
            Assert.True(ride.Model.Player.IsRunning);
            Assert.NotNull(assertion.GetValue(listener));

            ride.Model.Player.Pause();
            Run(0.1);
            Assert.Null(assertion.GetValue(listener));
        }

        /// <summary>
        /// A drag of the mouse by the given points down.
        /// </summary>
        private sealed class Drag : NSEvent
        {
            /// <summary>
            /// The only event value replaced. The resize test passes end − start, which is −30 or
            /// +30.
            /// </summary>
            private readonly float _delta;

            public Drag(float delta) => _delta = delta;

            public override nfloat DeltaY => _delta;
        }
    }
}
