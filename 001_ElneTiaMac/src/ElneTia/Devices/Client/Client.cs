using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client
{
    public class DeviceDiscoveryTracking : IDeviceDiscoveryTracking { }
    public class UserFacingDeviceDiscovery : IUserFacingDeviceDiscovery { }
    public class DeviceController : IDeviceController { }
    public class DeviceLifecycleController : IDeviceLifecycleController { }
    public class PowerMatchHelper : IPowerMatchHelper { }
    public class SpeedSpikeFilter : ISpeedSpikeFilter { }
    public interface ITrainerModeManager { }
    public class SpindownCalibrationHandler : Interfaces.IDeviceServiceStateHandler { }
    public class InrideSpindownCalibrationHandler : Interfaces.IDeviceServiceStateHandler { }
    public class ZeroCalibrationHandler : Interfaces.IDeviceServiceStateHandler { }
    public class DeviceService : IDeviceService
    {
        public void Dispose()
        {
            throw new System.NotImplementedException();
        }
    }
}
