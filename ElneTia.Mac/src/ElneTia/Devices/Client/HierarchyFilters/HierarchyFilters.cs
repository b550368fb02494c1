/*
 * Picks one reading for the device service from the connected devices. Each concrete filter passes
 * its sensor kinds in priority order to the base class. Select walks those kinds, reads every
 * matching device through the subclass's Reading and returns the first non-null value. Cadence,
 * heart rate, speed and power each have their own filter.
 */
using System.Collections.Generic;
using System.Linq;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.Client.HierarchyFilters
{
    /// <summary>
    /// The first device kind in the hierarchy that has a reading wins.
    /// </summary>
    public abstract class HierarchyFilter<T> : IUpdateFilter<T> where T : struct
    {
        readonly SensorType[] _hierarchy;

        protected HierarchyFilter(params SensorType[] hierarchy)
        {
            _hierarchy = hierarchy;
        }

        protected abstract T? Reading(Device device);

        /// <summary>
        /// Devices are tried kind by kind, then in connected's order within a kind, and the search
        /// stops at the first value; if nothing is found the result is null. Example for cadence
        /// with no cadence sensor: a power meter giving 90 and a trainer giving 88 yields 90, and a
        /// meter giving null falls through to 88.
        /// </summary>
        public T? Select(IEnumerable<Device> connected) =>
            _hierarchy.SelectMany(type => connected.Where(d => d.SensorType == type)).Select(Reading).FirstOrDefault(r => r.HasValue);
    }

    public class CadenceUpdateFilter : HierarchyFilter<int>, ICadenceUpdateFilter
    {
        public CadenceUpdateFilter() : base(SensorType.CadenceSensor, SensorType.SpeedCadence, SensorType.PowerMeter, SensorType.ElectronicTrainer) { }

        protected override int? Reading(Device device) => device.Cadence;
    }

    public class HeartRateUpdateFilter : HierarchyFilter<int>, IHeartRateUpdateFilter
    {
        public HeartRateUpdateFilter() : base(SensorType.HeartRateMonitor) { }

        protected override int? Reading(Device device) => device.HeartRate;
    }

    public class SpeedUpdateFilter : HierarchyFilter<double>, ISpeedUpdateFilter
    {
        public SpeedUpdateFilter() : base(SensorType.SpeedSensor, SensorType.SpeedCadence, SensorType.ElectronicTrainer) { }

        protected override double? Reading(Device device) => device.Speed;
    }

    public class PowerUpdateFilter : HierarchyFilter<int>, IPowerUpdateFilter
    {
        public PowerUpdateFilter() : base(SensorType.PowerMeter, SensorType.ElectronicTrainer) { }

        protected override int? Reading(Device device) => device.Power;
    }
}
