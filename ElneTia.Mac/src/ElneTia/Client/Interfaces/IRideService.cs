using System;
using System.Threading.Tasks;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Owns the workout player of the ride in progress.
    /// </summary>
    public interface IRideService
    {
        IObservable<IWorkoutPlayer> CurrentPlayer { get; }

        void Initialize();

        Task CloseCurrentPlayer();
    }
}
