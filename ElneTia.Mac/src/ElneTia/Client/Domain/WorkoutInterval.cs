using System;
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// One interval of a workout: seconds from the start, targets as fractions of FTP.
    /// </summary>
    public class WorkoutInterval : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int WorkoutId { get; set; }

        public string Name { get; set; }

        public int Start { get; set; }

        public int End { get; set; }

        public double StartTarget { get; set; }

        public double EndTarget { get; set; }

        public string Zone { get; set; }

        /// <summary>
        /// The target at a second of the interval as a fraction of FTP, from its start target to its end target.
        /// </summary>
        public double TargetAt(double second) => StartTarget + (EndTarget - StartTarget) * (second - Start) / Math.Max(1, End - Start);
    }
}
