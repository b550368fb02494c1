/*
 * Checks the modal region's stack: each Show puts a panel above the last one and hides the one
 * below. The close button steps back while panels remain below and hides the whole modal on the
 * last one. A fresh container and region are made for each test. Every value the region's Shown
 * stream emits is kept in _shown, so the open and close sequence can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Regions;
using ElneTia.Mac.ViewControllers;
using Xunit;

namespace ElneTia.Mac.Tests.Regions
{
    /// <summary>
    /// The modal region as MainWindow and Bootstrapper set it up, with device help and support panels.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class ModalRegionTests
    {
        private readonly RegionHost _host = new RegionHost();
        private readonly ModalRegion _region = new ModalRegion(500);
        private readonly List<bool> _shown = new List<bool>();

        public ModalRegionTests()
        {
            _host.Registry.Register(RegionNames.Modal, _region);
            _host.Registry.Register<DeviceHelpViewModel, DeviceHelpViewController>(RegionNames.Modal, false, false);
            _host.Registry.Register<SupportViewModel, SupportViewController>(RegionNames.Modal, false, false);
            // Records each shown or hidden change in order; the close test expects exactly true,
            // then false.
            _region.Shown.Subscribe(_shown.Add);
        }

        private CloseModalButton CloseButton => RegionHost.Find<CloseModalButton>(_region.View).Single();

        [Fact]
        public void Back_returns_to_the_stacked_panel_below()
        {
            var help = _host.Get<DeviceHelpViewModel>();
            var support = _host.Get<SupportViewModel>();
            _host.Engine.Show(RegionNames.Modal, help);
            _host.Engine.Show(RegionNames.Modal, support);
            var helpView = _region.GetController(help).View;
            var supportView = _region.GetController(support).View;

            Assert.False(_region.View.Hidden);
            Assert.True(helpView.Hidden);
            Assert.False(supportView.Hidden);
            // Back is enabled only while a panel sits below the top one.
            Assert.True(CloseButton.IsBackEnabled);

            CloseButton.PerformClick(null);

            Assert.Equal(new object[] { help }, _host.Engine.ItemsInRegion(RegionNames.Modal));
            Assert.False(helpView.Hidden);
            // The popped panel's view leaves the hierarchy, while the modal itself stays visible
            // because a panel remains.
            Assert.Null(supportView.Superview);
            Assert.False(CloseButton.IsBackEnabled);
            Assert.False(_region.View.Hidden);
        }

        [Fact]
        public void Close_on_the_last_panel_slides_the_modal_out()
        {
            _host.Engine.Show(RegionNames.Modal, _host.Get<SupportViewModel>());

            CloseButton.PerformClick(null);

            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Modal));
            Assert.True(_region.View.Hidden);
            Assert.Equal(new[] { true, false }, _shown);
        }

        [Fact]
        public void A_panel_closing_itself_through_the_engine_closes_the_modal()
        {
            var help = _host.Get<DeviceHelpViewModel>();
            _host.Engine.Show(RegionNames.Modal, help);

            // The panel's own cancel removes it through the engine, with the same effect as the
            // close button.
            help.Cancel.Execute().Subscribe();

            Assert.Empty(_host.Engine.ItemsInRegion(RegionNames.Modal));
            Assert.True(_region.View.Hidden);

            // Showing the same view model again reopens the modal after it has closed.
            _host.Engine.Show(RegionNames.Modal, help);

            Assert.False(_region.View.Hidden);
        }
    }
}
