/*
 * Finds the PlanWorkout rows belonging to the given plans, as an array.
 */
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IPlanWorkoutRepository
    {
        PlanWorkout[] FindAll(Plan[] plans);
    }
}
