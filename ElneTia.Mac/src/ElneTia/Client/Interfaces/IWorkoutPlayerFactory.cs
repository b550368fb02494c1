namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutPlayerFactory
    {
        /// <summary>
        /// A player for the workout, which becomes the ride service's current player.
        /// </summary>
        IWorkoutPlayer Create(int workoutId);
    }
}
