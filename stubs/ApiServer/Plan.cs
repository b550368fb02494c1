// Stands in for the product's web API: a training plan; its weekly numbers are computed from its plan workouts.
using System.Collections.Generic;

namespace ApiServer
{
    public class Plan : Entity
    {
        public int Id { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        /// <summary>low, mid or high.</summary>
        public string Volume { get; set; }
        /// <summary>HTML.</summary>
        public string Description { get; set; }
        public int Weeks { get; set; }
        public double TssPerWeek { get; set; }
        public double HoursPerWeek { get; set; }
        public double RidesPerWeek { get; set; }
        /// <summary>Seed form: per week, a list of [dayOfWeek (0 = Sunday), workoutId].</summary>
        [Private] public List<List<int[]>> Schedule { get; set; }
        /// <summary>Seed form: per week, its tips (HTML).</summary>
        [Private] public List<string> WeekTips { get; set; }
    }
}
