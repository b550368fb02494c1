using System;
using ElneTia.Model.Enums;

namespace ElneTia.Client.Calendar
{
    /// <summary>
    /// An activity planned on a calendar day (a run, a swim, a race) other than a workout.
    /// </summary>
    public class CalendarPlannedActivityData
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ActivityType Type { get; set; }
        public DateTime? Date { get; set; }
        public int? Distance { get; set; }
        public TimeSpan? Duration { get; set; }
        public int? Tss { get; set; }
        public RacePriority RacePriority { get; set; }
        public bool IsComplete { get; set; }
        public string Notes { get; set; }
    }
}
