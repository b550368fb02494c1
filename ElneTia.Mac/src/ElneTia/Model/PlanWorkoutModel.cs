/*
 * Places a workout in a synced plan by week and day of week; Tss and IntensityFactor are nullable
 * and may be absent.
 */
namespace ElneTia.Model
{
    public class PlanWorkoutModel : SyncModel<int>
    {
        public int PlanId { get; set; }

        public int Week { get; set; }

        public int DayOfWeek { get; set; }

        public int WorkoutId { get; set; }

        public double? Tss { get; set; }

        public double? IntensityFactor { get; set; }
    }
}
