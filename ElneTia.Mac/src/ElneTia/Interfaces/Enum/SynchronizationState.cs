namespace ElneTia.Interfaces.Enum
{
    /// <summary>
    /// Where a record stands in synchronization with the server.
    /// </summary>
    public enum SynchronizationState
    {
        Idle,
        /// <summary>
        /// Saved here and not yet uploaded.
        /// </summary>
        Pending
    }
}
