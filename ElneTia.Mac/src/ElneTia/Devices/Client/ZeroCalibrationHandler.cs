/*
 * Handles the zero-offset calibration for power meters. It waits for the device service's second
 * update, reads the meter's raw zero offset, and passes the result to the shared Store helper. The
 * observable gives exactly one step and then completes.
 */
using System;
using System.Reactive.Linq;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// Asks a power meter for its zero offset after two readings without pedalling; an answer
    /// within the range is a good calibration.
    /// </summary>
    public class ZeroCalibrationHandler : IDeviceServiceStateHandler
    {
        /// <summary>
        /// Both bounds are inclusive: 100 and 3000 pass, while 99 or 3001 fail.
        /// </summary>
        public const int LowestOffset = 100, HighestOffset = 3000;
        readonly IDeviceService _deviceService;
        readonly IDeviceController _deviceController;

        public ZeroCalibrationHandler(IDeviceService deviceService, IDeviceController deviceController)
        {
            _deviceService = deviceService;
            _deviceController = deviceController;
        }

        public CalibrationKind Kind => CalibrationKind.ZeroOffset;

        public bool Handles(Device device) => device.SensorType == SensorType.PowerMeter;

        /// <summary>
        /// Skip(1) ignores the next update, so the offset is read only on the one after it; Take(1)
        /// ends the sequence after that single step.
        /// </summary>
        public IObservable<CalibrationStep> Calibrate(Device device) =>
            _deviceService.Updated.Skip(1).Take(1).Select(_ =>
            {
                var offset = device.Hardware.ZeroOffset();
                // A null offset makes both lifted comparisons false, so a meter that does not
                // answer is stored as failed.
                return SpindownCalibrationHandler.Store(_deviceController, device, offset >= LowestOffset && offset <= HighestOffset, offset);
            });
    }
}
