/*
 * Describes one recorded ride as the web API sends and receives it, keyed by a string Id; the Id,
 * its last-change time and its deleted flag come from SyncModel.
 */
using System;
using System.Collections.Generic;

namespace ElneTia.Model.V3
{
    public class WorkoutRecordModel : SyncModel<string>
    {
        public int MemberId { get; set; }

        /// <summary>
        /// Nullable, so a record need not name a workout.
        /// </summary>
        public int? WorkoutId { get; set; }

        public string Name { get; set; }

        public DateTime Started { get; set; }

        /// <summary>
        /// Whole seconds; adding this to Started gives when the ride ended.
        /// </summary>
        public int DurationSeconds { get; set; }

        public int Ftp { get; set; }

        public int OriginalFtp { get; set; }

        public bool IsOutside { get; set; }

        public double Tss { get; set; }

        public double NormalizedPower { get; set; }

        public double IntensityFactor { get; set; }

        public double Kilojoules { get; set; }

        /// <summary>
        /// Kilometres, from the ride's speed samples.
        /// </summary>
        public double Distance { get; set; }

        /// <summary>
        /// Kilometres an hour.
        /// </summary>
        public double AverageSpeed { get; set; }

        public string PowerSource { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// The ride's samples, sent with an upload.
        /// </summary>
        public List<WorkoutRecordPointModel> Data { get; set; }
    }
}
