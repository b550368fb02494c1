using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IGetWorkoutVariantsByIdQuery
    {
        /// <summary>
        /// The workout and its variants, by modifier from highest to lowest.
        /// </summary>
        WorkoutVariant[] Execute(int workoutId);

        /// <summary>
        /// The other variants: the base workout, then harder ones, then easier ones.
        /// </summary>
        Workout[] GetVariantsInPresentationOrder(int workoutId);
    }
}
