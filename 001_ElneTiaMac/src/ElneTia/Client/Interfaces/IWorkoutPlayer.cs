using System;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Plays one workout.
    /// </summary>
    public interface IWorkoutPlayer
    {
        IObservable<bool> IsRunningUpdated { get; }

        /// <summary>
        /// The ride's total time in whole seconds, on each change.
        /// </summary>
        IObservable<int> TotalTimeUpdated { get; }

        bool IsRunning { get; }

        bool IsCountingDown { get; }

        bool IsStarted { get; }

        bool AllowAutoStart { get; set; }

        void Pause();
    }
}
