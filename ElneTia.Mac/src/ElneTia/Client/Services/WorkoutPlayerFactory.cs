/*
 * Keeps one current workout player and hands out new ones. Create closes any current player before
 * building the new one, puts it in the ride model cache and publishes it; CloseCurrentPlayer
 * closes it, clears the cache and publishes null. CurrentPlayer replays its latest value, so a new
 * subscriber gets the current player or null at once.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Creates the workout players and keeps the current one.
    /// </summary>
    public class WorkoutPlayerFactory : IRideService, IWorkoutPlayerFactory
    {
        private readonly IAccessor _accessor;
        private readonly BehaviorSubject<IWorkoutPlayer> _currentPlayer = new BehaviorSubject<IWorkoutPlayer>(null);

        public WorkoutPlayerFactory(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public IObservable<IWorkoutPlayer> CurrentPlayer => _currentPlayer;

        /// <summary>
        /// Starts with no player, and hands the ride service to its listeners.
        /// </summary>
        public void Initialize()
        {
            // Publishes null before the listeners are handed this service.
            _currentPlayer.OnNext(null);
            foreach (var listener in _accessor.GetAll<IRideServiceListener>())
            {
                listener.Initialize(this);
            }
        }

        public IWorkoutPlayer Create(int workoutId)
        {
            // Closing stops the old player's clock and deletes its kept recording file before the
            // new player starts ticking.
            _currentPlayer.Value?.Close();
            var player = new WorkoutPlayer(_accessor, workoutId);
            _accessor.Get<RideModelCache>().Current = new RideModel { Player = player };
            _currentPlayer.OnNext(player);
            return player;
        }

        public Task CloseCurrentPlayer()
        {
            _currentPlayer.Value?.Close();
            _accessor.Get<RideModelCache>().Current = null;
            _currentPlayer.OnNext(null);
            // All work is done synchronously, so the returned task is already complete.
            return Task.CompletedTask;
        }
    }
}
