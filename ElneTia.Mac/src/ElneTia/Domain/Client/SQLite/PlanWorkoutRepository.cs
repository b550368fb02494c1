/*
 * Plan-workout repository that loads the workout slots of several plans at once by constraining
 * PlanId to the plans' Ids.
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
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    public class PlanWorkoutRepository : RepositoryInt<PlanWorkout>, IPlanWorkoutRepository
    {
        public PlanWorkoutRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) 
            : base(accessor, container, unitOfWork)
        {
        }

        public PlanWorkout[] FindAll(Plan[] plans)
        {
            if (plans == null) throw new ArgumentNullException(nameof(plans));
            // A null array throws and an empty array short-circuits to an empty result; otherwise
            // plan Ids 1 and 4 give the constraint PlanId IN (1,4).
            if (!plans.Any()) return new PlanWorkout[0];
            return ConstrainedGet($"PlanId IN ({string.Join(",", plans.Select(x => x.Id))})");
        }
    }
}
