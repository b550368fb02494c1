using System;
using System.Collections.Generic;

namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// Finds, pairs and reads the member's devices.
    /// </summary>
    public interface IDeviceService : IDisposable
    {
        IReadOnlyList<Device> Devices { get; }

        /// <summary>
        /// Each device the first time the search finds it.
        /// </summary>
        IObservable<Device> DeviceFound { get; }

        /// <summary>
        /// After each reading of the devices, once a second on the device scheduler.
        /// </summary>
        IObservable<DateTimeOffset> Updated { get; }

        bool BluetoothAvailable { get; }

        bool AntAvailable { get; }

        bool AntUsbOneDetected { get; }

        /// <summary>
        /// The readings of the devices the update filters pick.
        /// </summary>
        int? Power { get; }

        int? Cadence { get; }

        int? HeartRate { get; }

        double? Speed { get; }

        void Start();

        /// <summary>
        /// Adds a device the search found.
        /// </summary>
        void Add(Device device);
    }
}
