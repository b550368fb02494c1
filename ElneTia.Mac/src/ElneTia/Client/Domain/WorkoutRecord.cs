/*
 * Holds one ride's summary as a row of the local database, keyed by a string Id; the ride's
 * per-second samples are not in this row but are handed to the record service and kept in the ride
 * files beside it.
 */
using System;
using SQLite;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Client.Domain
{
    public class WorkoutRecord : IEntity<string>
    {
        [PrimaryKey]
        public string Id { get; set; }

        public int MemberId { get; set; }

        /// <summary>
        /// Null when the ride is not tied to a stored workout.
        /// </summary>
        public int? WorkoutId { get; set; }

        public string Name { get; set; }

        public DateTime Started { get; set; }

        public TimeSpan Duration { get; set; }

        public double Tss { get; set; }

        public int Ftp { get; set; }

        public int OriginalFtp { get; set; }

        public bool IsOutside { get; set; }

        public double NormalizedPower { get; set; }

        public double IntensityFactor { get; set; }

        public double Kilojoules { get; set; }

        public double Distance { get; set; }

        public double AverageSpeed { get; set; }

        public string PowerSource { get; set; }

        public string Notes { get; set; }

        public SynchronizationState SynchronizationState { get; set; }

        public WorkoutRecordClientState State { get; set; }
    }
}
