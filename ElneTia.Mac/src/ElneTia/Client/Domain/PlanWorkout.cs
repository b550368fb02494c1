using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class PlanWorkout : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int PlanId { get; set; }

        public int WorkoutId { get; set; }

        public int Week { get; set; }

        public int DayOfWeek { get; set; }

        /// <summary>
        /// The plan's own TSS for this workout, when it prescribes one.
        /// </summary>
        public double? Tss { get; set; }

        /// <summary>
        /// The plan's own intensity factor for this workout, when it prescribes one.
        /// </summary>
        public double? IntensityFactor { get; set; }
    }
}
