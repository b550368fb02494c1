/*
 * Looks up a member's workouts: all of them, those listed in a plan, those of one team or of any
 * team, and the favourites. Every query filters with an expression predicate over Workout, and all
 * but the plan query take an optional ordering.
 */
using System;
using System.Linq.Expressions;
using ElneTia.Domain.Client.SQLite;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutRepository
    {
        Workout[] Get(Member member, Expression<Func<Workout, bool>> predicate = null, IOrderingInfo<Workout> orderInfo = null);

        /// <summary>
        /// The member's workouts in the plan, one result per plan entry, in week then day order.
        /// </summary>
        T[] Get<T>(Member member, Plan plan, Expression<Func<Workout, bool>> predicate, Func<Workout, PlanWorkout, T> selector);

        Workout[] Get(Member member, Team team, Expression<Func<Workout, bool>> predicate, IOrderingInfo<Workout> orderInfo = null);

        Workout[] GetAssociatedWithTeams(Member member, Expression<Func<Workout, bool>> predicate, IOrderingInfo<Workout> orderInfo = null);

        Workout[] GetFavorities(Member member, Expression<Func<Workout, bool>> predicate = null, IOrderingInfo<Workout> orderInfo = null);
    }
}
