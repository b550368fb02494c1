/*
 * A workout as a SQLite row keyed by Id: name, description, duration, TSS and intensity factor,
 * its zones, whether it is a video, custom or ramp test workout, and its video details.
 * WorkoutInterval and WorkoutText rows point back to it through their WorkoutId, and
 * WorkoutExtensions derives its picture's file id from Id.
 */
using System;
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class Workout : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int MemberId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsVideo { get; set; }

        public bool IsCustom { get; set; }

        public TimeSpan Duration { get; set; }

        public double Tss { get; set; }

        public double IntensityFactor { get; set; }

        /// <summary>
        /// The zone names of the workout's intervals, comma separated.
        /// </summary>
        public string Zones { get; set; }

        public bool HasInstructions { get; set; }

        public string VideoPublisher { get; set; }

        public string Goals { get; set; }

        public bool IsRampTest { get; set; }

        public string VideoUrl { get; set; }

        public DateTime Created { get; set; }
    }
}
