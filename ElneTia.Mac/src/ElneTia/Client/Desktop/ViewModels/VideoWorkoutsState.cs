namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// What the video tab shows.
    /// </summary>
    public enum VideoWorkoutsState
    {
        NoWorkoutAvailable,
        NoFavoriteWorkoutAvailable,
        GroupListAvailable,
        WorkoutListAvailable,
        NoWorkoutFound
    }
}
