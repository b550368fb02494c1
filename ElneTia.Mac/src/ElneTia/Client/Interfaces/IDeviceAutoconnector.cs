namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Connects the paired devices again as the search finds them.
    /// </summary>
    public interface IDeviceAutoconnector
    {
        /// <summary>
        /// Whether a paired trainer is still being searched for.
        /// </summary>
        bool IsSearchingForTrainer { get; }

        void Start();

        void CancelTrainerSearch();
    }
}
