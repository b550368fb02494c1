using System;
using SQLite;
using ElneTia.Devices.Client.Interfaces.Enum;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// A device the member paired, with the settings chosen for it.
    /// </summary>
    public class PairedDevice : IEntity<string>
    {
        [PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// The member's own name for the device; null keeps the device's name.
        /// </summary>
        public string Name { get; set; }

        public SensorType SensorType { get; set; }

        public PowerMatch PowerMatch { get; set; }

        public int PowerMatchOffset { get; set; }

        public bool OutputCadenceOnly { get; set; }

        public int? CalibrationOffset { get; set; }

        public DateTime? CalibrationDate { get; set; }

        public int? TrainerId { get; set; }
    }
}
