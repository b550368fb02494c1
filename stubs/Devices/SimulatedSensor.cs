// Stand-in for one sensor or trainer in radio range: a smart trainer, power meter, heart-rate strap
// or speed/cadence sensor that reads the simulated rider and takes the loads the program sets.
using System;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Devices.HAL;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Devices.Simulated
{
    public class SimulatedSensor : IHardwareDevice
    {
        const double SpindownTopSpeed = 38;
        bool _connected;
        double? _spindownSpeed;
        double _coastSeconds;
        bool _coasting;
        DateTimeOffset? _last;

        public SimulatedSensor(string id, string name, SensorType sensorType, NetworkType networkType, int signalStrength, bool isSerial = false)
        {
            Id = id;
            Name = name;
            SensorType = sensorType;
            NetworkType = networkType;
            SignalStrength = signalStrength;
            IsSerial = isSerial;
        }

        public string Id { get; }

        public string Name { get; }

        public SensorType SensorType { get; }

        public NetworkType NetworkType { get; }

        public bool IsSerial { get; }

        public int SignalStrength { get; }

        /// <summary>
        /// Makes calibrations fail: the spindown coasts too short and the zero offset never answers.
        /// </summary>
        public bool CalibrationFault { get; set; }

        public int? Power { get; private set; }

        public double? Speed { get; private set; }

        public int? Cadence { get; private set; }

        public int? HeartRate { get; private set; }

        public TimeSpan? SpindownTime { get; private set; }

        bool IsTrainer => SensorType == SensorType.ElectronicTrainer;

        public bool Connect() => _connected = true;

        public void Disconnect()
        {
            _connected = false;
            Power = Cadence = HeartRate = null;
            Speed = null;
        }

        public void Read(DateTimeOffset now)
        {
            if (!_connected)
                return;

            SimulatedRider.Advance(now);
            var seconds = _last.HasValue ? (now - _last.Value).TotalSeconds : 0;
            _last = now;
            var power = (int)Math.Round(SimulatedRider.Power);
            switch (SensorType)
            {
                case SensorType.ElectronicTrainer:
                    Power = power;
                    Cadence = SimulatedRider.Cadence;
                    Speed = _spindownSpeed.HasValue ? StepSpindown(seconds) : SimulatedRider.Speed;
                    break;
                case SensorType.PowerMeter:
                    Power = power;
                    Cadence = SimulatedRider.Cadence;
                    break;
                case SensorType.HeartRateMonitor:
                    HeartRate = SimulatedRider.HeartRate;
                    break;
                default:
                    Speed = SimulatedRider.Speed;
                    Cadence = SimulatedRider.Cadence;
                    break;
            }
        }

        public void SetLoad(TrainerMode mode, int value)
        {
            if (IsTrainer && _connected)
                SimulatedRider.SetLoad(mode, value);
        }

        /// <summary>
        /// The rider speeds up 8 km/h a second to the top speed, then coasts down 3 km/h a second
        /// (12 with the fault) until the wheel stops.
        /// </summary>
        public void StartSpindown()
        {
            _spindownSpeed = Speed ?? 0;
            _coasting = false;
            _coastSeconds = 0;
            SpindownTime = null;
        }

        double StepSpindown(double seconds)
        {
            var speed = _spindownSpeed.Value;
            if (!_coasting)
            {
                speed = Math.Min(SpindownTopSpeed, speed + 8 * seconds);
                _coasting = speed >= SpindownTopSpeed;
            }
            else
            {
                _coastSeconds += seconds;
                speed = Math.Max(0, speed - (CalibrationFault ? 12 : 3) * seconds);
            }

            _spindownSpeed = speed;
            if (_coasting && speed <= 0)
            {
                SpindownTime = TimeSpan.FromSeconds(_coastSeconds);
                _spindownSpeed = null;
            }

            return Math.Round(speed, 1);
        }

        public int? ZeroOffset() => _connected && !CalibrationFault ? 812 + SignalStrength % 7 : (int?)null;
    }
}
