/*
 * Finds the PlanWeek rows belonging to the given plans, as an array.
 */
using ElneTia.Client.Domain;

namespace ElneTia.Client.Interfaces
{
    public interface IPlanWeekRepository
    {
        PlanWeek[] FindAll(Plan[] plans);
    }
}
