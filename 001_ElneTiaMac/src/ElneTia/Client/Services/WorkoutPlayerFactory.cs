using System;
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Creates the workout players and keeps the current one.
    /// </summary>
    public class WorkoutPlayerFactory : IRideService, IWorkoutPlayerFactory
    {
        public IObservable<IWorkoutPlayer> CurrentPlayer => throw new NotImplementedException();

        public void Initialize()
        {
            throw new NotImplementedException();
        }

        public Task CloseCurrentPlayer()
        {
            throw new NotImplementedException();
        }
    }
}
