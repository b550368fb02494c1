using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class WorkoutWorkoutTag : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int WorkoutId { get; set; }

        public int WorkoutTagId { get; set; }

        /// <summary>
        /// The workout's place in the tag's progression; null when the tag is no progression.
        /// </summary>
        public int? SortOrder { get; set; }
    }
}
