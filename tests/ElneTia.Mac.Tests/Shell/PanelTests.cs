/*
 * Drives the navigation menu and the close arrow against the modal region and checks the panels it
 * holds and the dimmed overlay. A test-only support view model is registered into that region so a
 * panel can refuse to close until it is told to. Every check reads the engine's modal items and
 * the overlay's Hidden state after each click.
 */
using System;
using System.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Interfaces;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.ViewControllers;
using Xunit;

namespace ElneTia.Mac.Tests.Shell
{
    /// <summary>
    /// Job 2: the navigation menu opens Account, Settings and Support as panels over the dimmed overlay;
    /// the arrow goes back one panel or closes the last, an overlay click closes all, and an intercepting
    /// view model keeps its panel.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class PanelTests
    {
        /// <summary>
        /// Static so that the registration below happens once per process, although xUnit builds a
        /// new instance for each test.
        /// </summary>
        private static bool _registered;
        private readonly ShellHost _host = ShellHost.Instance;

        public PanelTests()
        {
            if (!_registered)
                _host.Get<IRegionRegistry>().Register<UnsentSupportViewModel, SupportViewController>(RegionNames.Modal);
            _registered = true;
        }

        /// <summary>
        /// The modal items in the order they were opened; index 0 is the first panel opened, as the
        /// stacking test relies on.
        /// </summary>
        private object[] Panels => _host.Engine.ItemsInRegion(RegionNames.Modal);

        /// <summary>
        /// Single throws unless exactly one close button is found under the overlay, so the arrow
        /// is shared by all stacked panels.
        /// </summary>
        private CloseModalButton Arrow => RegionHost.Find<CloseModalButton>(_host.Modal.View).Single();

        /// <summary>
        /// The overlay counts as dimmed whenever its view is not hidden.
        /// </summary>
        private bool Dimmed => !_host.Modal.View.Hidden;

        [Fact]
        public void Menu_opens_each_panel_and_the_arrow_closes_it()
        {
            var menu = _host.Main.View.NavMenu;
            foreach (var (button, type) in new[] { (menu.ProfileButton, typeof(ProfileViewModel)), (menu.SettingsButton, typeof(SettingsViewModel)), (menu.SupportButton, typeof(SupportViewModel)) })
            {
                // Each menu button opens exactly one panel of its type, shown over the overlay.
                button.PerformClick(null);
                Assert.IsType(type, Panels.Single());
                Assert.True(Dimmed);
                Assert.False(_host.Modal.GetController(Panels.Single()).View.Hidden);

                // With one panel open, the arrow closes it and the overlay hides.
                Arrow.PerformClick(null);
                Assert.Empty(Panels);
                Assert.False(Dimmed);
            }
        }

        [Fact]
        public void Arrow_goes_back_one_stacked_panel_and_the_overlay_closes_all()
        {
            // Two panels are stacked: the arrow offers back, and the lower Settings panel is
            // hidden under Support.
            _host.Main.View.NavMenu.SettingsButton.PerformClick(null);
            _host.Main.View.NavMenu.SupportButton.PerformClick(null);
            var settings = Panels[0];
            Assert.True(Arrow.IsBackEnabled);
            Assert.True(_host.Modal.GetController(settings).View.Hidden);

            // Going back removes only the top panel and shows Settings again, with the overlay
            // still dimmed.
            Arrow.PerformClick(null);
            Assert.Same(settings, Panels.Single());
            Assert.False(_host.Modal.GetController(settings).View.Hidden);
            Assert.True(Dimmed);

            _host.Main.View.NavMenu.ProfileButton.PerformClick(null);
            // A mouse-down on the overlay itself closes every panel, here both Settings and
            // Profile.
            _host.Modal.View.MouseDown(new AppKit.NSEvent());
            Assert.Empty(Panels);
            Assert.False(Dimmed);
        }

        [Fact]
        public void An_intercepting_view_model_keeps_its_panel_until_it_lets_go()
        {
            // Works only because the constructor registered this type for the modal region.
            var panel = _host.Engine.Add<UnsentSupportViewModel>(RegionNames.Modal);

            // Intercept returns true while Sent is false, so the panel stays.
            Arrow.PerformClick(null);
            Assert.Same(panel, Panels.Single());
            Assert.True(Dimmed);

            panel.Sent = true;
            Arrow.PerformClick(null);
            Assert.Empty(Panels);
            // Asked is 2: once refused, once let go.
            Assert.Equal(2, panel.Asked);
        }

        /// <summary>
        /// A support panel that keeps itself open until its message is sent.
        /// </summary>
        public class UnsentSupportViewModel : SupportViewModel, ICloseInterceptor
        {
            public UnsentSupportViewModel(IAccessor accessor) : base(accessor)
            {
            }

            public bool Sent { get; set; }

            public int Asked { get; private set; }

            /// <summary>
            /// Counts every close attempt; returning true keeps the panel open.
            /// </summary>
            public bool Intercept()
            {
                Asked++;
                return !Sent;
            }
        }
    }
}
