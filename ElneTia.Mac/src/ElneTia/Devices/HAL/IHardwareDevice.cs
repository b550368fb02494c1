using System;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Devices.HAL
{
    /// <summary>
    /// A sensor or trainer as its radio reports it.
    /// </summary>
    public interface IHardwareDevice
    {
        string Id { get; }

        string Name { get; }

        SensorType SensorType { get; }

        NetworkType NetworkType { get; }

        bool IsSerial { get; }

        /// <summary>
        /// Signal strength, 0 to 100.
        /// </summary>
        int SignalStrength { get; }

        bool Connect();

        void Disconnect();

        /// <summary>
        /// Reads the device at the given time; the readings below are those of the last read.
        /// </summary>
        void Read(DateTimeOffset now);

        int? Power { get; }

        double? Speed { get; }

        int? Cadence { get; }

        int? HeartRate { get; }

        /// <summary>
        /// Sets a trainer's load: watts in Training mode, percent in Resistance, the level in StandardLevel.
        /// </summary>
        void SetLoad(TrainerMode mode, int value);

        void StartSpindown();

        /// <summary>
        /// The coast-down time of the last spindown, once it is over.
        /// </summary>
        TimeSpan? SpindownTime { get; }

        /// <summary>
        /// The raw zero offset of a power meter, or null when it does not answer.
        /// </summary>
        int? ZeroOffset();
    }
}
