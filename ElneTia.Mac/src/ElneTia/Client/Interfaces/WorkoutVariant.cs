using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// A workout named after a base workout with a modifier, e.g. "Ramp +2" is variant +2 of "Ramp".
    /// </summary>
    public class WorkoutVariant
    {
        public WorkoutVariant(Workout entity, int modifier, string nameOfRootWorkout)
        {
            Entity = entity;
            Modifier = modifier;
            NameOfRootWorkout = nameOfRootWorkout;
        }

        public Workout Entity { get; }

        public int Modifier { get; }

        public string NameOfRootWorkout { get; }
    }
}
