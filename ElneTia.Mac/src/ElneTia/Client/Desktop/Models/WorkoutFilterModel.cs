using System;
using System.Collections.Generic;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// What the workout lists are narrowed and ordered by: the search text, the checked filter
    /// options and the sort.
    /// </summary>
    public class WorkoutFilterModel
    {
        public static readonly string[] DurationNames = { "0-30 min", "30-60 min", "60-90 min", "90+ min" };

        public static readonly string[] ZoneNames = { "Recovery", "Endurance", "Tempo", "Sweet Spot", "Threshold", "VO2 Max", "Anaerobic" };

        public static readonly string[] IntensityNames = { "Low", "Moderate", "High" };

        public string Term { get; set; }
        public List<string> Durations { get; set; } = new List<string>();
        public List<string> Zones { get; set; } = new List<string>();
        public List<string> Intensities { get; set; } = new List<string>();
        public bool HasInstructions { get; set; }
        public string SortKey { get; set; }
        public bool SortAscending { get; set; } = true;

        /// <summary>
        /// The duration option a workout falls in: whole half hours up to 90 minutes, then 90+.
        /// </summary>
        public static string DurationOf(TimeSpan duration)
        {
            return DurationNames[Math.Min((int) (duration.TotalMinutes / 30), DurationNames.Length - 1)];
        }

        /// <summary>
        /// The intensity option of an IF: Low below 0.75, Moderate below 0.85, High from 0.85; none without an IF.
        /// </summary>
        public static string IntensityOf(double? intensityFactor)
        {
            if (intensityFactor == null)
                return null;
            return intensityFactor < .75 ? "Low" : intensityFactor < .85 ? "Moderate" : "High";
        }
    }
}
