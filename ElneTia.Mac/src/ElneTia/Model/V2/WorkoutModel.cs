/*
 * A synced workout with its summary figures, its tags and the timelines it plays, Intervals and
 * Texts. Every list property starts as an empty list, so code that creates a model can add to the
 * lists at once.
 */
using System.Collections.Generic;

namespace ElneTia.Model.V2
{
    public class WorkoutModel : SyncModel<int>
    {
        public int MemberId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public int DurationSeconds { get; set; }

        public double Tss { get; set; }

        public double IntensityFactor { get; set; }

        public bool IsCustom { get; set; }

        public bool IsVideo { get; set; }

        public List<string> Zones { get; set; } = new List<string>();

        public bool HasInstructions { get; set; }

        public string VideoPublisher { get; set; }

        public string Goals { get; set; }

        public bool IsRampTest { get; set; }

        public string VideoUrl { get; set; }

        public List<WorkoutIntervalModel> Intervals { get; set; } = new List<WorkoutIntervalModel>();

        public List<WorkoutTextModel> Texts { get; set; } = new List<WorkoutTextModel>();

        public System.DateTime Created { get; set; }

        /// <summary>
        /// Holds tag ids with an optional sort order, not full WorkoutTagModel objects, so tag
        /// names are looked up by TagId.
        /// </summary>
        public List<WorkoutTagLinkModel> Tags { get; set; } = new List<WorkoutTagLinkModel>();
    }
}
