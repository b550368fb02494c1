using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Utilities;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using WebKit;
using Xunit;

namespace ElneTia.Mac.Tests.WorkoutDetail
{
    /// <summary>
    /// The ramp test's how-to video on the detail panel, in the modal region as Bootstrapper registers it.
    /// The web view is the stand-in: its page and the scripts it was given are read back.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class WorkoutDetailRampTestTests
    {
        [Fact]
        public void TheRampTestShowsItsVideoAndHidingThePanelStopsIt()
        {
            var host = new RegionHost();
            var region = new ModalRegion(500);
            host.Registry.Register(RegionNames.Modal, region);
            host.Registry.Register<WorkoutViewModel, WorkoutViewController>(RegionNames.Modal);

            var workout = host.Get<WorkoutViewModel>();
            workout.Model = new WorkoutModel { Id = 9, Name = "Ramp Test", Duration = System.TimeSpan.FromMinutes(20) };
            workout.VideoInstructionLink = "ramp-how-to";
            workout.IsRampTest = true;
            host.Engine.Show(RegionNames.Modal, workout);

            var view = (WorkoutView) region.GetController(workout).View;
            var web = RegionHost.Find<WKWebView>(view.Content.RampTestVideoBlock).Single();
            var html = (string) typeof(WKWebView).GetProperty("Html", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(web);
            Assert.Contains("src=\"https://www.youtube.com/embed/ramp-how-to?", html);
            Assert.True(view.Content.RampTestVideoBlock.DrawsBorder);
            var scripts = (List<string>) typeof(WKWebView).GetProperty("Scripts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(web);
            Assert.Empty(scripts);

            // A click inside the video, as the page's click script posts it to the block: the bound command takes it.
            view.Content.RampTestVideoBlock.DidReceiveScriptMessage(null, new WKScriptMessage());

            // The arrow closes the panel; hiding it stops the video.
            RegionHost.Find<CloseModalButton>(region.View).Single().PerformClick(null);
            Assert.True(region.View.Hidden);
            Assert.Equal(new[] { VideoHelper.StopVideoJs }, scripts);
        }
    }
}
