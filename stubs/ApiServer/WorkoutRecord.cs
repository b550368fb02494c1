// Stands in for the product's web API: a member's ride; its summary is computed from its one-a-second data.
using System;
using System.Collections.Generic;

namespace ApiServer
{
    public class WorkoutRecord : Entity, IOwned
    {
        /// <summary>Chosen by the client (a GUID string).</summary>
        public string Id { get; set; }
        public int MemberId { get; set; }
        public int? WorkoutId { get; set; }
        public string Name { get; set; }
        /// <summary>UTC.</summary>
        public DateTime Started { get; set; }
        public int DurationSeconds { get; set; }
        public int Ftp { get; set; }
        public int OriginalFtp { get; set; }
        public bool IsOutside { get; set; }
        /// <summary>e.g. "Power Meter", "Trainer", "Virtual Power".</summary>
        public string PowerSource { get; set; }
        public double AvgPower { get; set; }
        public double NormalizedPower { get; set; }
        public double IntensityFactor { get; set; }
        public double Tss { get; set; }
        public double Kilojoules { get; set; }
        public double AvgHeartRate { get; set; }
        public double MaxHeartRate { get; set; }
        public double AvgCadence { get; set; }
        /// <summary>km.</summary>
        public double Distance { get; set; }
        /// <summary>km/h.</summary>
        public double AverageSpeed { get; set; }
        public string Notes { get; set; }
        public bool HasData => Data.Count > 0;
        /// <summary>Read from uploads; sent only by the ride-data read.</summary>
        [Private] public List<RidePoint> Data { get; set; } = new List<RidePoint>();
        /// <summary>Seed form of Data: [seconds, power, heartRate, cadence] blocks.</summary>
        [Private] public List<double[]> Segments { get; set; }
        /// <summary>Seed form of Started: days from today and local hour.</summary>
        [Private] public int DayOffset { get; set; }
        [Private] public int StartHour { get; set; } = 18;
    }
}
