namespace ElneTia.Client
{
    /// <summary>
    /// The alert sounds played during a ride.
    /// </summary>
    public enum Sound
    {
        Up,
        Down,
        WorkoutText
    }
}
