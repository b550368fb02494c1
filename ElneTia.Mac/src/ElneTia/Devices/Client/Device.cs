/*
 * Wraps one hardware device as a ReactiveUI object whose properties raise change notifications
 * only when their value changes. Identity and kind come straight from the hardware, the name
 * prefers the paired settings, and the capability flags decide which hardware readings
 * TakeReadings copies into the notifying properties that bindings watch.
 */
using ReactiveUI;
using ElneTia.Client.Domain;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Devices.HAL;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// A device found by the search: its pairing state, the member's settings once paired, and
    /// its last readings.
    /// </summary>
    public class Device : ReactiveObject
    {
        DeviceState _state;
        PairedDevice _settings;
        int? _power, _cadence, _heartRate;
        double? _speed;

        public Device(IHardwareDevice hardware)
        {
            Hardware = hardware;
        }

        public IHardwareDevice Hardware { get; }

        public string Id => Hardware.Id;

        public SensorType SensorType => Hardware.SensorType;

        public NetworkType NetworkType => Hardware.NetworkType;

        /// <summary>
        /// A paired device shows the member's name for it, unless that name is null; an unpaired
        /// one shows the hardware's name.
        /// </summary>
        public string Name => Settings?.Name ?? Hardware.Name;

        public string SensorTypeName
        {
            get
            {
                switch (SensorType)
                {
                    case SensorType.ElectronicTrainer: return "Smart Trainer";
                    case SensorType.PowerMeter: return "Power Meter";
                    case SensorType.HeartRateMonitor: return "Heart Rate Monitor";
                    case SensorType.SpeedSensor: return "Speed Sensor";
                    case SensorType.CadenceSensor: return "Cadence Sensor";
                    // Besides SpeedCadence, any sensor kind not listed above also falls here.
                    default: return "Speed/Cadence Sensor";
                }
            }
        }

        public string NetworkTypeName => NetworkType == NetworkType.ANT ? "ANT+" : "Bluetooth";

        public bool IsTrainer => SensorType == SensorType.ElectronicTrainer;

        /// <summary>
        /// Both Connected and Active count as connected.
        /// </summary>
        public bool IsConnected => State == DeviceState.Connected || State == DeviceState.Active;

        public bool ProvidesPower => IsTrainer || SensorType == SensorType.PowerMeter;

        public bool ProvidesSpeed => IsTrainer || SensorType == SensorType.SpeedSensor || SensorType == SensorType.SpeedCadence;

        /// <summary>
        /// Works by exclusion: trainers, power meters, cadence sensors and speed/cadence sensors
        /// all provide cadence, and so would any kind added later.
        /// </summary>
        public bool ProvidesCadence => SensorType != SensorType.HeartRateMonitor && SensorType != SensorType.SpeedSensor;

        public bool ProvidesHeartRate => SensorType == SensorType.HeartRateMonitor;

        public DeviceState State { get { return _state; } set { this.RaiseAndSetIfChanged(ref _state, value); } }

        /// <summary>
        /// The stored settings; null while the device is not paired.
        /// </summary>
        public PairedDevice Settings
        {
            get { return _settings; }
            set
            {
                this.RaiseAndSetIfChanged(ref _settings, value);
                // Name is computed from Settings and has no setter of its own, so its change is
                // raised here. Without this, views would keep the hardware's name after pairing.
                this.RaisePropertyChanged(nameof(Name));
            }
        }

        public int? Power { get { return _power; } set { this.RaiseAndSetIfChanged(ref _power, value); } }

        public double? Speed { get { return _speed; } set { this.RaiseAndSetIfChanged(ref _speed, value); } }

        public int? Cadence { get { return _cadence; } set { this.RaiseAndSetIfChanged(ref _cadence, value); } }

        public int? HeartRate { get { return _heartRate; } set { this.RaiseAndSetIfChanged(ref _heartRate, value); } }

        /// <summary>
        /// Takes the hardware's last readings, null where the device does not provide the value.
        /// </summary>
        public void TakeReadings()
        {
            // When Settings is null, OutputCadenceOnly counts as false. A paired power meter set
            // to output cadence only therefore reports no power, even though the hardware has a
            // reading.
            Power = ProvidesPower && !(Settings?.OutputCadenceOnly ?? false) ? Hardware.Power : null;
            Speed = ProvidesSpeed ? Hardware.Speed : null;
            Cadence = ProvidesCadence ? Hardware.Cadence : null;
            HeartRate = ProvidesHeartRate ? Hardware.HeartRate : null;
        }

        public void ClearReadings()
        {
            // Clears every reading, so views show no value until the next TakeReadings.
            Power = Cadence = HeartRate = null;
            Speed = null;
        }
    }
}
