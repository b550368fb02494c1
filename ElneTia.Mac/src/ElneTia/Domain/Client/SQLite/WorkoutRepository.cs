/*
 * Workout repository that scopes lookups to a member's workouts through SQL subqueries on
 * MemberWorkout, which can be intersected with a plan's or a team's workouts. The base then
 * applies any extra predicate and ordering. The plan overload also joins each matching workout to
 * its PlanWorkout rows in memory and projects each pair with a selector the caller supplies,
 * ordered by week and then by day.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using ReactiveUI;
using SQLite;
using ElneTia.Client.Data.Message;
using ElneTia.Client.Domain;
using ElneTia.Client.Domain.Serializer;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Core.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;
using ElneTia.Interfaces.Core;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    [Preserve(AllMembers = true)]
    public class WorkoutRepository : RepositoryInt<Workout>, IWorkoutRepository
    {
        public WorkoutRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        /// <summary>
        /// For member Id 5 this gives Id IN (SELECT WorkoutId FROM MemberWorkout WHERE MemberId =
        /// 5).
        /// </summary>
        static string Constrain(Member member)
        {
            return $"Id IN (SELECT WorkoutId FROM MemberWorkout WHERE MemberId = {member.Id})";
        }

        /// <summary>
        /// INTERSECT keeps only workouts that are both linked to the member and scheduled in the
        /// plan; member 5 and plan 8 give the member's WorkoutIds intersected with PlanWorkout rows
        /// where PlanId = 8.
        /// </summary>
        static string Constrain(Member member, Plan plan)
        {
            return $"Id IN (SELECT WorkoutId FROM MemberWorkout WHERE MemberId = {member.Id} INTERSECT SELECT WorkoutId FROM PlanWorkout WHERE PlanId = {plan.Id})";
        }

        /// <summary>
        /// Same shape as the plan overload, but intersected with the team's TeamWorkout rows.
        /// </summary>
        static string Constrain(Member member, Team team)
        {
            return $"Id IN (SELECT WorkoutId FROM MemberWorkout WHERE MemberId = {member.Id} INTERSECT SELECT WorkoutId FROM TeamWorkout WHERE TeamId = {team.Id})";
        }

        public Workout[] Get(Member member, Expression<Func<Workout, bool>> predicate = null, IOrderingInfo<Workout> orderInfo = null)
        {
            if (member == null) throw new ArgumentNullException(nameof(member));
            return ConstrainedGet(Constrain(member), predicate, orderInfo);
        }

        public T[] Get<T>(Member member, Plan plan, Expression<Func<Workout, bool>> predicate, Func<Workout, PlanWorkout, T> selector)
        {
            if (member == null) throw new ArgumentNullException(nameof(member));
            if (plan == null) throw new ArgumentNullException(nameof(plan));
            if (selector == null) throw new ArgumentNullException(nameof(selector));
            // Workouts that pass the member-plan constraint and the predicate are keyed by Id, so
            // each plan row can look up its workout.
            var workouts = ConstrainedGet(Constrain(member, plan), predicate).ToDictionary(x => x.Id);
            // ToList loads every PlanWorkout row of the plan, so the dictionary filter, the
            // ordering by Week then DayOfWeek and the selector all run in memory. A workout
            // scheduled on several days yields one result per PlanWorkout row.
            return UnitOfWork.Query<PlanWorkout>().Where(x => x.PlanId == plan.Id).ToList().Where(x => workouts.ContainsKey(x.WorkoutId)).OrderBy(x => x.Week).ThenBy(x => x.DayOfWeek).Select(x => selector(workouts[x.WorkoutId], x)).ToArray();
        }

        public Workout[] Get(Member member, Team team, Expression<Func<Workout, bool>> predicate, IOrderingInfo<Workout> orderInfo = null)
        {
            if (member == null) throw new ArgumentNullException(nameof(member));
            if (team == null) throw new ArgumentNullException(nameof(team));
            return ConstrainedGet(Constrain(member, team), predicate, orderInfo);
        }

        public Workout[] GetAssociatedWithTeams(Member member, Expression<Func<Workout, bool>> predicate, IOrderingInfo<Workout> orderInfo = null)
        {
            if (member == null) throw new ArgumentNullException(nameof(member));
            // Unlike the team overload, this intersects with the TeamWorkout rows of every team,
            // returning the member's workouts that are attached to any team.
            var constraint = $"Id IN (SELECT WorkoutId FROM MemberWorkout WHERE MemberId = {member.Id} INTERSECT SELECT WorkoutId FROM TeamWorkout)";
            return ConstrainedGet(constraint, predicate, orderInfo);
        }

        public Workout[] GetFavorities(Member member, Expression<Func<Workout, bool>> predicate = null, IOrderingInfo<Workout> orderInfo = null)
        {
            // Keeps only workouts whose MemberWorkout row for this member has IsFavorite = 1.
            var constraint = $"Id IN (SELECT WorkoutId FROM MemberWorkout WHERE MemberId = {member.Id} AND IsFavorite = 1)";
            return ConstrainedGet(constraint, predicate, orderInfo);
        }
    }
}
