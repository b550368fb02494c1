using System;
using System.Collections.Generic;
using ElneTia.Client.Queries;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// One week of a training plan.
    /// </summary>
    public class PlanWeekModel
    {
        public TimeSpan Duration { get; set; }
        public string Description { get; set; }
        public string Tips { get; set; }
        public IList<PlanWorkoutProjection> Workouts { get; set; }
    }
}
