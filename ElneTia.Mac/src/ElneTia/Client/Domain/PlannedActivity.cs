using System;
using SQLite;
using ElneTia.Interfaces;
using ElneTia.Model.Enums;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// A calendar item: a planned ride, run or swim, or a scheduled workout when WorkoutId is set.
    /// </summary>
    public class PlannedActivity : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int MemberId { get; set; }

        public DateTime Date { get; set; }

        public string Name { get; set; }

        public ActivityType ActivityType { get; set; }

        public int? WorkoutId { get; set; }

        public TimeSpan? Duration { get; set; }

        public double? Tss { get; set; }

        public bool Completed { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// In metres.
        /// </summary>
        public int? Distance { get; set; }

        public RacePriority RacePriority { get; set; }
    }
}
