using System;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// A calibration the device service runs on a device.
    /// </summary>
    public interface IDeviceServiceStateHandler
    {
        CalibrationKind Kind { get; }

        bool Handles(Device device);

        /// <summary>
        /// Runs the calibration: its steps as they come, completing after the last.
        /// </summary>
        IObservable<CalibrationStep> Calibrate(Device device);
    }
}
