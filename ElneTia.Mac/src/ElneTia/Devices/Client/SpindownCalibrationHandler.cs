/*
 * Runs a trainer's coast-down calibration. Calibrate starts the hardware spindown and emits a
 * rider instruction on every device-service update until the hardware reports a coast-down time.
 * Store then grades that time against the 8 to 20 second window, saves a good result in the device
 * settings, and the stream completes.
 */
using System;
using System.Reactive.Linq;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// The rider speeds the trainer up past the target speed and stops pedalling; a coast-down
    /// between the shortest and longest time is a good calibration.
    /// </summary>
    public class SpindownCalibrationHandler : IDeviceServiceStateHandler
    {
        /// <summary>
        /// The speed is in km/h, as the instruction text shows; a reading at or above it switches
        /// the instruction to coasting.
        /// </summary>
        public const double TargetSpeed = 35;
        public static readonly TimeSpan ShortestCoast = TimeSpan.FromSeconds(8), LongestCoast = TimeSpan.FromSeconds(20);
        readonly IDeviceService _deviceService;
        readonly IDeviceController _deviceController;

        public SpindownCalibrationHandler(IDeviceService deviceService, IDeviceController deviceController)
        {
            _deviceService = deviceService;
            _deviceController = deviceController;
        }

        public CalibrationKind Kind => CalibrationKind.Spindown;

        public virtual bool Handles(Device device) => device.IsTrainer && !device.Hardware.IsSerial;

        /// <summary>
        /// Because of Defer, each subscription starts its own spindown and keeps its own coasting
        /// flag when it subscribes, not when Calibrate is called.
        /// </summary>
        public IObservable<CalibrationStep> Calibrate(Device device) => Observable.Defer(() =>
        {
            var coasting = false;
            device.Hardware.StartSpindown();
            // StartWith shows the first instruction before any update arrives; TakeUntil passes
            // the completed step on and then ends the stream.
            return _deviceService.Updated
                .Select(_ =>
                {
                    var time = device.Hardware.SpindownTime;
                    // A reported time ends the run. Example: 12.5 s lies within 8..20, so it
                    // succeeds with offset 12500; 25 s fails with offset 25000.
                    if (time.HasValue)
                        return Store(_deviceController, device, time.Value >= ShortestCoast && time.Value <= LongestCoast, (int)time.Value.TotalMilliseconds);
                    // The flag latches: once the speed reaches 35 it stays true while the wheel
                    // slows, and a null speed leaves it unchanged.
                    coasting = coasting || device.Speed >= TargetSpeed;
                    return coasting
                        ? new CalibrationStep { Heading = "Stop pedaling", Detail = "Let the trainer coast until the wheel stops.", Speed = device.Speed }
                        : new CalibrationStep { Heading = $"Speed up to {TargetSpeed} km/h", Detail = "Pedal until you reach the speed, then stop pedaling.", Speed = device.Speed };
                })
                .StartWith(new CalibrationStep { Heading = $"Speed up to {TargetSpeed} km/h", Detail = "Pedal until you reach the speed, then stop pedaling." })
                .TakeUntil(step => step.IsComplete);
        });

        /// <summary>
        /// A good result is stored with the device, with the date.
        /// </summary>
        internal static CalibrationStep Store(IDeviceController controller, Device device, bool succeeded, int? offset)
        {
            // A failure, or a device without settings, stores nothing, yet the returned step still
            // carries the time as Offset.
            if (succeeded && device.Settings != null)
            {
                device.Settings.CalibrationOffset = offset;
                device.Settings.CalibrationDate = DateTime.Now;
                controller.SaveSettings(device);
            }

            return new CalibrationStep { IsComplete = true, Succeeded = succeeded, Offset = offset };
        }
    }
}
