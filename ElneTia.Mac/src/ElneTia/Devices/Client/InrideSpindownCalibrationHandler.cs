using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// The spindown of the sensor-based trainer kind, told apart by its name.
    /// </summary>
    public class InrideSpindownCalibrationHandler : SpindownCalibrationHandler
    {
        public InrideSpindownCalibrationHandler(IDeviceService deviceService, IDeviceController deviceController) : base(deviceService, deviceController)
        {
        }

        public override bool Handles(Device device) => device.Hardware.Name.StartsWith("InRide", System.StringComparison.Ordinal);
    }
}
