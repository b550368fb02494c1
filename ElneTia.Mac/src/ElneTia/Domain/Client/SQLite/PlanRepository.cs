/*
 * Plan repository that adds a lookup of plans by category, plus a plan-details query, to the
 * int-keyed client repository base.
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
using ElneTia.Client.Queries;
using ElneTia.Client.Services;
using ElneTia.Core.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    public class PlanRepository : RepositoryInt<Plan>, IPlanRepository
    {
        public PlanRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        public Plan[] FindAll(PlanCategory[] categories)
        {
            if (categories == null) throw new ArgumentNullException(nameof(categories));
            // An empty category list returns an empty array without querying; a null list was
            // already rejected just above.
            if (!categories.Any()) return new Plan[0];
            // Builds a SQL constraint from the category Ids, so categories with Ids 3 and 7 give
            // CategoryId IN (3,7).
            return ConstrainedGet($"CategoryId IN ({string.Join(",", categories.Select(x => x.Id))})");
        }

        public GetPlanDetailsQueryResult GetPlanDetailsById(int planId)
        {
            // A new GetPlanDetailsQuery is created on each call and runs over this repository's
            // shared unit of work.
            return new GetPlanDetailsQuery(UnitOfWork).Execute(planId);
        }
    }
}
