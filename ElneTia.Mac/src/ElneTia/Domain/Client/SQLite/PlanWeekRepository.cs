/*
 * Plan-week repository that fetches every week belonging to any of the given plans with one SQL IN
 * constraint on PlanId.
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
    public class PlanWeekRepository : RepositoryInt<PlanWeek>, IPlanWeekRepository
    {
        public PlanWeekRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        public PlanWeek[] FindAll(Plan[] plans)
        {
            if (plans == null) throw new ArgumentNullException(nameof(plans));
            // An empty array returns an empty result without a query; otherwise plans with Ids 2
            // and 9 produce the constraint PlanId IN (2,9).
            if (!plans.Any()) return new PlanWeek[0];
            return ConstrainedGet($"PlanId IN ({string.Join(",", plans.Select(x => x.Id))})");
        }
    }
}
