/*
 * Reads one plan with its weeks in week order and its workouts in week-then-day order, pairing
 * each plan workout with its stored workout when there is one. It runs three queries, plus one
 * workout lookup per distinct workout id.
 */
using System;
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;

namespace ElneTia.Client.Queries
{
    /// <summary>
    /// Reads a plan with its weeks and its workouts.
    /// </summary>
    public class GetPlanDetailsQuery
    {
        private readonly IUnitOfWork _unitOfWork;

        public GetPlanDetailsQuery(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork ?? throw new ArgumentNullException(nameof(unitOfWork));
        }

        /// <summary>
        /// Returns null for an unknown plan.
        /// </summary>
        public GetPlanDetailsQueryResult Execute(int planId)
        {
            var plan = _unitOfWork.Query<Plan>().FirstOrDefault(x => x.Id == planId);
            if (plan == null)
            {
                return null;
            }

            var weeks = _unitOfWork.Query<PlanWeek>().Where(x => x.PlanId == planId).OrderBy(x => x.Week).ToArray();
            var planWorkouts = _unitOfWork.Query<PlanWorkout>().Where(x => x.PlanId == planId).ToArray();
            // Each distinct id is looked up once, and ids with no stored workout are dropped, so
            // the dictionary keys are unique. For example, plan workouts for ids 7, 7 and 9, with
            // 9 not stored, make two lookups and a dictionary holding only 7.
            var workouts = planWorkouts.Select(x => x.WorkoutId).Distinct()
                .Select(id => _unitOfWork.Query<Workout>().FirstOrDefault(x => x.Id == id))
                .Where(x => x != null)
                .ToDictionary(x => x.Id);

            // A plan workout whose workout was not found still appears, with a null Workout, so
            // the plan keeps its full schedule and the projection falls back to zero duration.
            return new GetPlanDetailsQueryResult
            {
                Plan = plan,
                Weeks = weeks,
                Workouts = planWorkouts
                    .OrderBy(x => x.Week)
                    .ThenBy(x => x.DayOfWeek)
                    .Select(x => new PlanWorkoutProjection(x, workouts.TryGetValue(x.WorkoutId, out var workout) ? workout : null))
                    .ToArray()
            };
        }
    }
}
