/*
 * Answers plan queries from the local database filled by sync. Categories come straight from the
 * unit of work, while plans and plan details are delegated to IPlanRepository.
 */
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Queries;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Reads the plans the sync stored.
    /// </summary>
    public class PlanService : IPlanService
    {
        private readonly IAccessor _accessor;

        public PlanService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public PlanCategory[] GetCategories(string phase)
        {
            // Only categories whose Phase equals the given value, in ascending SortOrder; an
            // unknown phase gives an empty array.
            return _accessor.Get<IUnitOfWork>().Query<PlanCategory>().Where(x => x.Phase == phase).OrderBy(x => x.SortOrder).ToArray();
        }

        public PlanCategory GetCategory(int categoryId)
        {
            // Returns null when no category has that id.
            return _accessor.Get<IUnitOfWork>().Query<PlanCategory>().FirstOrDefault(x => x.Id == categoryId);
        }

        public Plan[] GetPlans(PlanCategory[] categories)
        {
            // Delegates to the repository, which decides how the categories select plans.
            return _accessor.Get<IPlanRepository>().FindAll(categories);
        }

        public GetPlanDetailsQueryResult GetPlanDetails(int planId)
        {
            // Delegates to the repository for the plan and its details.
            return _accessor.Get<IPlanRepository>().GetPlanDetailsById(planId);
        }
    }
}
