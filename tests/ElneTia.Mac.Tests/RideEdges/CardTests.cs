/*
 * Shows each ride card in the shared shell's regions through the presentation engine, takes the
 * view its controller built and clicks its buttons by title. Each step checks the bound values,
 * the command or callback the button runs, and that the card leaves its region. Callbacks are
 * counted in local variables, so a button that wrongly calls one is caught. The test ends by
 * returning the window to its main sections and checking the ramp-test overlay against a ride view
 * model.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using AppKit;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using Xunit;

namespace ElneTia.Mac.Tests.RideEdges
{
    /// <summary>
    /// The ride's cards in the window's regions as Bootstrapper registers them: each builds its view with its
    /// view model, its buttons run their commands and close it; the ramp test overlay follows the ride.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class CardTests
    {
        private readonly ShellHost _host = ShellHost.Instance;

        /// <summary>
        /// Shows the item, then asks the region registry for the controller built for it, so the
        /// returned view is the one on screen.
        /// </summary>
        private NSView Show(string region, object item)
        {
            _host.Engine.Show(region, item);
            return _host.Get<IRegionRegistry>().Get(region).GetController(item).View;
        }

        /// <summary>
        /// Detached buttons are skipped; Single fails if the title is absent or repeated.
        /// </summary>
        private static NSButton Button(NSView root, string title) =>
            RegionHost.Find<NSButton>(root).Single(b => b.Title == title && b.Superview != null);

        private bool Shown(string region, object item) => _host.Engine.ItemsInRegion(region).Contains(item);

        [Fact]
        public void Each_card_builds_with_its_view_model_and_its_buttons_act_and_close_it()
        {
            var discarded = 0;
            var ftp = _host.Get<FtpRecommendationViewModel>();
            ftp.Model = new FtpRecommendationModel { CurrentFtp = 250, NewFtp = 285, DiscardRide = () => discarded++ };
            var thresholds = (NotificationThresholdsView)Show(RegionNames.RideNotification, ftp);
            // Current FTP 250 and proposed 285 bind into the view, with Accept enabled and the
            // error label hidden.
            Assert.Equal((250, "285", true, true), (thresholds.NewFtp.CurrentValue, thresholds.NewFtp.NewValue.StringValue, thresholds.AcceptButton.Enabled, thresholds.FtpErrorLabel.Hidden));
            // 1001 is rejected: Accept disables and the error label shows.
            ftp.NewFtp = "1001";
            Assert.Equal((false, false), (thresholds.AcceptButton.Enabled, thresholds.FtpErrorLabel.Hidden));
            Button(thresholds, "Discard").PerformClick(null);
            Assert.Equal(1, discarded);
            Assert.False(Shown(RegionNames.RideNotification, ftp));

            var invalid = _host.Get<FtpIsInvalidViewModel>();
            invalid.Model = new FtpIsInvalidModel { DiscardRide = () => discarded++ };
            Button(Show(RegionNames.RideNotification, invalid), "Continue").PerformClick(null);
            // Continue closes the invalid card without calling DiscardRide, so the count stays at
            // 1.
            Assert.Equal(1, discarded);
            Assert.False(Shown(RegionNames.RideNotification, invalid));

            var noPower = _host.Get<NoPowerViewModel>();
            Button(Show(RegionNames.RideNotification, noPower), "Ignore").PerformClick(null);
            // Ignore records the choice on the card's own model.
            Assert.True(noPower.Model.IgnoreNoPowerWarning);
            Assert.False(Shown(RegionNames.RideNotification, noPower));

            var started = 0;
            var inProgress = _host.Get<RideInProgressViewModel>();
            inProgress.StartNewRide = () => started++;
            Button(Show(RegionNames.Notification, inProgress), "Start New").PerformClick(null);
            Assert.Equal(1, started);
            Assert.False(Shown(RegionNames.Notification, inProgress));

            var answer = "";
            var prompt = _host.Get<PromptViewModel>();
            prompt.Title = "Extend the warm-up?";
            prompt.Message = "Add 5 minutes.";
            prompt.GreenButtonText = "Extend";
            prompt.GrayButtonText = "Cancel";
            prompt.GreenClick = ReactiveCommand.Create(() => { answer = "green"; });
            prompt.GrayClick = ReactiveCommand.Create(() => { answer = "gray"; });
            var promptView = Show(RegionNames.RideNotification, prompt);
            // The gray button comes before the green one in the view tree.
            Assert.Equal(new[] { "Cancel", "Extend" }, RegionHost.Find<NSButton>(promptView).Where(b => b.Superview != null).Select(b => b.Title));
            Assert.Contains(RegionHost.Find<NSTextField>(promptView), t => t.StringValue == "Extend the warm-up?");
            Button(promptView, "Extend").PerformClick(null);
            Assert.Equal("green", answer);
            Assert.False(Shown(RegionNames.RideNotification, prompt));

            string video = null;
            // An empty file with an mp4 extension is enough for the selection card to pass its
            // path on.
            var file = Path.ChangeExtension(Path.GetTempFileName(), "mp4");
            File.WriteAllText(file, "");
            var select = _host.Get<RideVideoSelectViewModel>();
            select.WorkoutName = "Valley Roads";
            select.StartRide = path => video = path;
            var selectView = Show(RegionNames.Ride, select);
            var input = Console.In;
            // Open Video reads its file path from standard input under test; the old reader is
            // restored even if the click throws.
            Console.SetIn(new StringReader(file + "\n"));
            try
            {
                Button(selectView, "Open Video").PerformClick(null);
            }
            finally
            {
                Console.SetIn(input);
            }
            Assert.Equal(file, video);
            Assert.False(Shown(RegionNames.Ride, select));
            File.Delete(file);
            // The ride would take the region here; the window goes back to its sections.
            _host.Engine.ActivateRegionContainers(RegionNames.Main);

            var ride = _host.Get<RideViewModel>();
            var overlay = new RampTestMinimalOverlayViewController();
            // The view is loaded before the view model is set, so the bindings apply to subviews
            // that already exist.
            var overlayView = overlay.View;
            overlay.ViewModel = ride;
            ride.IsRampTestWelcomeOverlayVisible = true;
            // With the welcome flag on, the overlay and its welcome part show and the cooldown
            // part stays hidden.
            Assert.Equal((false, false, true), (overlayView.Hidden, overlayView.WelcomeOverlay.Hidden, overlayView.CooldownOverlay.Hidden));
            Assert.Equal("Start Test", overlayView.WelcomeOverlay.StartTestButton.Title);
        }
    }
}
