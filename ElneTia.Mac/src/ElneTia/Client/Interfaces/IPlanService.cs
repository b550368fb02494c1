using ElneTia.Client.Domain;
using ElneTia.Client.Queries;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// The training plans stored on this machine.
    /// </summary>
    public interface IPlanService
    {
        /// <summary>
        /// The categories of a phase (BASE, BUILD or SPECIALTY), in their sort order.
        /// </summary>
        PlanCategory[] GetCategories(string phase);

        PlanCategory GetCategory(int categoryId);

        Plan[] GetPlans(PlanCategory[] categories);

        /// <summary>
        /// Null for an unknown plan.
        /// </summary>
        GetPlanDetailsQueryResult GetPlanDetails(int planId);
    }
}
