// Stands in for the product's web API: a calendar item a member planned (a scheduled workout when WorkoutId is set).
using System;

namespace ApiServer
{
    public class PlannedActivity : Entity, IOwned
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        /// <summary>Local calendar date (midnight, no offset).</summary>
        public DateTime Date { get; set; }
        public string Name { get; set; }
        /// <summary>Cycling, Running or Swimming.</summary>
        public string ActivityType { get; set; } = "Cycling";
        public int? WorkoutId { get; set; }
        public double? DistanceMeters { get; set; }
        public int? DurationSeconds { get; set; }
        public double? Tss { get; set; }
        public bool Completed { get; set; }
        public string WorkoutRecordId { get; set; }
        public string Notes { get; set; }
        /// <summary>None, A, B or C.</summary>
        public string RacePriority { get; set; } = "None";
        /// <summary>Seed form of Date: days from today.</summary>
        [Private] public int DayOffset { get; set; }
    }
}
