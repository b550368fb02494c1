using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Domain;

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

        /// <summary>
        /// After each second of the clock and each change of state.
        /// </summary>
        IObservable<Unit> Updated { get; }

        /// <summary>
        /// The interval just begun, with the one before it (null at the start).
        /// </summary>
        IObservable<(WorkoutInterval Previous, WorkoutInterval Next)> IntervalChanged { get; }

        IObservable<string> TextShown { get; }

        bool IsRunning { get; }

        bool IsCountingDown { get; }

        bool IsStarted { get; }

        bool IsFinished { get; }

        bool AllowAutoStart { get; set; }

        Workout Workout { get; }

        IReadOnlyList<WorkoutInterval> Intervals { get; }

        int TotalTime { get; }

        int Duration { get; }

        int Countdown { get; }

        WorkoutInterval CurrentInterval { get; }

        int IntervalTimeRemaining { get; }

        string CurrentText { get; }

        IntervalSummaryModel LastIntervalSummary { get; }

        /// <summary>
        /// Percent of the workout's targets.
        /// </summary>
        int Intensity { get; set; }

        int? TargetPower { get; }

        int? Power { get; }

        int? HeartRate { get; }

        int? Cadence { get; }

        double? Speed { get; }

        bool CanRewind { get; }

        bool CanExtend { get; }

        int Extension { get; }

        void Play();

        void Pause();

        /// <summary>
        /// Back to the start of the interval, or of the one before when it has only just begun.
        /// </summary>
        void Rewind();

        /// <summary>
        /// Lengthens the warm-up by that many seconds.
        /// </summary>
        void Extend(int seconds);

        void UndoExtend();

        /// <summary>
        /// The power ridden so far, one sample a second.
        /// </summary>
        IReadOnlyList<int> PowerSamples { get; }

        /// <summary>
        /// Ends the ramp test's main effort: the steps not yet ridden are dropped and the cooldown begins now.
        /// </summary>
        void SkipToCooldown();

        Task SaveAsync();

        void Close();
    }
}
