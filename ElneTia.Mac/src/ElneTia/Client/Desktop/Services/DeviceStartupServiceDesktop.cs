/*
 * Initialize wires up the device model service and then starts the device lifecycle controller.
 */
using System;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Starts the device radios and reconnects the member's devices.
    /// </summary>
    public class DeviceStartupServiceDesktop : IDeviceStartupService
    {
        readonly IDeviceModelService _deviceModelService;
        readonly IDeviceLifecycleController _lifecycleController;

        public DeviceStartupServiceDesktop(IDeviceModelService deviceModelService, IDeviceLifecycleController lifecycleController)
        {
            _deviceModelService = deviceModelService;
            _lifecycleController = lifecycleController;
        }

        public void Initialize()
        {
            // Runs before Start, so the DeviceFound subscription is already in place when the
            // lifecycle controller is started.
            _deviceModelService.Initialize();
            _lifecycleController.Start();
        }
    }
}
