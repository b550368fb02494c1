using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Creates the workout players and keeps the current one.
    /// </summary>
    public class WorkoutPlayerFactory : IRideService, IWorkoutPlayerFactory
    {
        private readonly BehaviorSubject<IWorkoutPlayer> _currentPlayer = new BehaviorSubject<IWorkoutPlayer>(null);

        public IObservable<IWorkoutPlayer> CurrentPlayer => _currentPlayer;

        /// <summary>
        /// Starts with no player.
        /// </summary>
        public void Initialize()
        {
            _currentPlayer.OnNext(null);
        }

        public Task CloseCurrentPlayer()
        {
            _currentPlayer.OnNext(null);
            return Task.CompletedTask;
        }
    }
}
