// Stands in for the product's web API: a workout on a day of a plan week.
namespace ApiServer
{
    public class PlanWorkout : Entity
    {
        public int Id { get; set; }
        public int PlanId { get; set; }
        public int Week { get; set; }
        /// <summary>0 = Sunday ... 6 = Saturday.</summary>
        public int DayOfWeek { get; set; }
        public int WorkoutId { get; set; }
        public double? Tss { get; set; }
        public double? IntensityFactor { get; set; }
    }
}
