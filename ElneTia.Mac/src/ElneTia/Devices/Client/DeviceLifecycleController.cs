/*
 * Starts the device layer in a fixed order: the autoconnector, then the user-facing search, then
 * the device service's reading clock.
 */
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client
{
    public class DeviceLifecycleController : IDeviceLifecycleController
    {
        readonly IDeviceService _deviceService;
        readonly IDeviceAutoconnector _autoconnector;
        readonly IUserFacingDeviceDiscovery _discovery;

        public DeviceLifecycleController(IDeviceService deviceService, IDeviceAutoconnector autoconnector, IUserFacingDeviceDiscovery discovery)
        {
            _deviceService = deviceService;
            _autoconnector = autoconnector;
            _discovery = discovery;
        }

        public void Start()
        {
            _autoconnector.Start();
            _discovery.StartSearch();
            _deviceService.Start();
        }
    }
}
