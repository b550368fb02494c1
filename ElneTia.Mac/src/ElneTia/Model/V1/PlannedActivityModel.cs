/*
 * An activity a member plans for a date, synced with the API. WorkoutId, DurationSeconds, Tss and
 * DistanceMeters are nullable, so any of them may be absent. ActivityType defaults to Cycling and
 * RacePriority to None, their first enum values, when not set.
 */
using System;
using ElneTia.Model.Enums;

namespace ElneTia.Model.V1
{
    public class PlannedActivityModel : SyncModel<int>
    {
        public int MemberId { get; set; }

        public DateTime Date { get; set; }

        public string Name { get; set; }

        public ActivityType ActivityType { get; set; }

        public int? WorkoutId { get; set; }

        public int? DurationSeconds { get; set; }

        public double? Tss { get; set; }

        public bool Completed { get; set; }

        public string Notes { get; set; }

        public double? DistanceMeters { get; set; }

        public RacePriority RacePriority { get; set; }
    }
}
