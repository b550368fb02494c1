using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Mac.Tests.Devices;
using ElneTia.Mac.Tests.Regions;
using Xunit;

namespace ElneTia.Mac.Tests.RideEdges
{
    /// <summary>
    /// Job 4: the no-power card over the device layer; kept from the ride tests, which read the simulated
    /// rider that a new rig resets.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class NoPowerTests
    {
        [Fact]
        public async Task Ignore_rides_on_and_pair_devices_answers_no_and_shows_the_devices_page()
        {
            using var rig = new DeviceRig();
            var devices = rig.DevicesPage();
            rig.Shown.Show(RegionNames.Main, devices);

            var ignored = rig.Get<NoPowerViewModel>();
            Assert.Null(ignored.Model.IgnoreNoPowerWarning);
            await ignored.IgnoreNoPowerWarning.Execute();
            Assert.True(ignored.Model.IgnoreNoPowerWarning);
            Assert.Single(rig.Shown.Items);

            var pair = rig.Get<NoPowerViewModel>();
            await pair.GotoDevicePairing.Execute();
            Assert.False(pair.Model.IgnoreNoPowerWarning);
            Assert.Equal(new object[] { devices, devices }, rig.Shown.Items);
        }
    }
}
