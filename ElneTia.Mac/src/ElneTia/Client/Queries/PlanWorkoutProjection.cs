using System;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Queries
{
    /// <summary>
    /// One workout of a plan as the plan shows it: the plan's prescribed TSS and intensity factor
    /// win over the workout's own.
    /// </summary>
    public class PlanWorkoutProjection
    {
        public PlanWorkoutProjection(PlanWorkout planWorkout, Workout workout)
        {
            PlanWorkout = planWorkout ?? throw new ArgumentNullException(nameof(planWorkout));
            Workout = workout;
        }

        public PlanWorkout PlanWorkout { get; }

        /// <summary>
        /// Null when the workout is not stored on this machine.
        /// </summary>
        public Workout Workout { get; }

        public string Name => Workout?.Name;

        public int DayOfWeek => PlanWorkout.DayOfWeek;

        public TimeSpan Duration => Workout?.Duration ?? TimeSpan.Zero;

        public double Tss => PlanWorkout.Tss ?? Workout?.Tss ?? 0;

        public double IntensityFactor => PlanWorkout.IntensityFactor ?? Workout?.IntensityFactor ?? 0;

        public bool HasPrescribedValues => PlanWorkout.Tss != null || PlanWorkout.IntensityFactor != null;
    }
}
