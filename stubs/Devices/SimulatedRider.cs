// Stand-in for the person on the bike: the simulated sensors all measure this one rider, whose
// output follows the load the trainer is set to, by plain arithmetic on the time passed.
using System;
using ElneTia.Shared.Services.Interfaces.Enums;

namespace ElneTia.Devices.Simulated
{
    public static class SimulatedRider
    {
        const double FreeRidingWatts = 150;
        static readonly object Lock = new object();
        static DateTimeOffset? _last;
        static double _power = FreeRidingWatts, _heartRate = 70;

        public static TrainerMode Mode { get; private set; }

        public static int Load { get; private set; }

        public static double Power { get { lock (Lock) return _power; } }

        public static int HeartRate { get { lock (Lock) return (int)Math.Round(_heartRate); } }

        public static int Cadence => Mode == TrainerMode.StandardLevel ? 80 + Load : 90;

        /// <summary>
        /// Road speed in km/h for the power: power = 0.0055 * v^3.
        /// </summary>
        public static double Speed => Math.Round(Math.Pow(Power / 0.0055, 1.0 / 3), 1);

        public static void SetLoad(TrainerMode mode, int value)
        {
            Mode = mode;
            Load = value;
        }

        /// <summary>
        /// Moves the rider on to the given time: power halves its distance to the goal each second,
        /// heart rate a tenth of its distance.
        /// </summary>
        public static void Advance(DateTimeOffset now)
        {
            lock (Lock)
            {
                var seconds = _last.HasValue ? Math.Max(0, (now - _last.Value).TotalSeconds) : 0;
                _last = now;
                _power = Goal + (_power - Goal) * Math.Pow(0.5, seconds);
                var heartRateGoal = 60 + _power * 0.4;
                _heartRate = heartRateGoal + (_heartRate - heartRateGoal) * Math.Pow(0.9, seconds);
            }
        }

        static double Goal
        {
            get
            {
                switch (Mode)
                {
                    case TrainerMode.Training: return Load;
                    case TrainerMode.Resistance: return 60 + 3 * Load;
                    case TrainerMode.StandardLevel: return 80 + 25 * Load;
                    default: return FreeRidingWatts;
                }
            }
        }
    }
}
