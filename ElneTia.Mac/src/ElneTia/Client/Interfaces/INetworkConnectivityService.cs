using System;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Whether the API server the program talks to can be reached.
    /// </summary>
    public interface INetworkConnectivityService
    {
        /// <summary>
        /// The reachability at once and then each time it changes.
        /// </summary>
        IObservable<bool> IsInternetAvailable { get; }
    }
}
