namespace ElneTia.Interfaces.Enum
{
    /// <summary>
    /// The state of a ride record on this machine.
    /// </summary>
    public enum WorkoutRecordClientState
    {
        Finished
    }
}
