/*
 * Answers whether the workout with the given id has any progressions.
 */
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IGetWorkoutProgressionsQuery
    {
        bool WorkoutHasProgressions(int workoutId);
    }
}
