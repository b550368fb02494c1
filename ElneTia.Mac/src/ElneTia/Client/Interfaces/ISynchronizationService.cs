using System;
using System.Reactive;
using System.Threading.Tasks;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Brings the local database up to the server's data for the signed-in member.
    /// </summary>
    public interface ISynchronizationService
    {
        /// <summary>
        /// Sends a line for each step as it starts. One sync runs at a time; a second call waits
        /// for the first.
        /// </summary>
        Task SynchronizeAsync(IObserver<string> progress = null);

        /// <summary>
        /// Each sync's end, whether it failed or not.
        /// </summary>
        IObservable<Unit> Synchronized { get; }
    }
}
