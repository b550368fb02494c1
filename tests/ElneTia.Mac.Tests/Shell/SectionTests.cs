using System;
using System.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Tests.Regions;
using Xunit;

namespace ElneTia.Mac.Tests.Shell
{
    /// <summary>
    /// Job 1: the navigation tabs switch the main content, and the selection stays while a panel opens and closes.
    /// The Devices tab is left out: its section calls InvokeOnMainThread, which waits for the host's main
    /// loop, and no main loop runs in a test.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class SectionTests
    {
        private readonly ShellHost _host = ShellHost.Instance;

        private MainNavigationButton Tab(string title) =>
            _host.Main.View.NavigationView.Subviews.OfType<MainNavigationButton>().Single(b => b.Title == title);

        private void AssertShown(string title, Type type)
        {
            var item = _host.Main.TabRegion.Items.Single(type.IsInstanceOfType);
            Assert.Same(_host.Main.TabRegion.GetController(item).View, _host.Main.View.ContentView.Subviews.Single());
            Assert.Equal(new[] { "Calendar", "Workouts", "Training Plans", "Devices" }.Select(t => t == title ? ControlState.Selected : ControlState.Normal),
                _host.Main.View.NavigationView.Subviews.OfType<MainNavigationButton>().Select(b => b.ControlState));
        }

        [Fact]
        public void Each_tab_shows_its_section_and_a_panel_leaves_the_selection()
        {
            Assert.Equal(new[] { "Calendar", "Workouts", "Training Plans", "Devices" },
                _host.Main.View.NavigationView.Subviews.OfType<MainNavigationButton>().Select(b => b.Title));
            foreach (var (title, type) in new[] { ("Training Plans", typeof(PlansRegionViewModel)), ("Calendar", typeof(CalendarViewModel)), ("Workouts", typeof(WorkoutsViewModel)) })
            {
                Tab(title).PerformClick(null);
                AssertShown(title, type);
            }

            _host.Main.View.NavMenu.SettingsButton.PerformClick(null);
            Assert.IsType<SettingsViewModel>(_host.Engine.ItemsInRegion(RegionNames.Modal).Single());
            _host.Modal.View.MouseDown(new AppKit.NSEvent());

            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Modal));
            AssertShown("Workouts", typeof(WorkoutsViewModel));
        }
    }
}
