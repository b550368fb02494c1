/*
 * Carries one workout's list fields, filled by the workout cache from the local database and read
 * by its filter and sort.
 */
using System;
using System.Collections.Generic;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A workout as the lists show it.
    /// </summary>
    public class WorkoutModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public TimeSpan Duration { get; set; }
        /// <summary>
        /// Null when the stored value is zero or less; the sort treats null as 0.
        /// </summary>
        public double? Tss { get; set; }
        public double? IntensityFactor { get; set; }
        /// <summary>
        /// Display names, as the filter's zone options spell them.
        /// </summary>
        public List<string> Zones { get; set; }
        public int RideCount { get; set; }
        public bool HasInstructions { get; set; }
        public bool IsCustom { get; set; }
        public string VideoPublisherName { get; set; }
        public List<string> Teams { get; set; }
        public bool IsFavorite { get; set; }
        public IFileId Image { get; set; }
        public DateTime Created { get; set; }
    }
}
