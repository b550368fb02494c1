using System;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Starts the device radios and reconnects the member's devices.
    /// </summary>
    public class DeviceStartupServiceDesktop : IDeviceStartupService
    {
        public void Initialize()
        {
            throw new NotImplementedException();
        }
    }
}
