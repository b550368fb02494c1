/*
 * Finds the plans of given categories, and one plan's details by its id.
 */
using ElneTia.Client.Queries;
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IPlanRepository
    {
        Plan[] FindAll(PlanCategory[] categories);

        GetPlanDetailsQueryResult GetPlanDetailsById(int planId);
    }
}
