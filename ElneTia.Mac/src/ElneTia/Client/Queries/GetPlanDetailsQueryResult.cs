using ElneTia.Client.Domain;

namespace ElneTia.Client.Queries
{
    public class GetPlanDetailsQueryResult
    {
        public Plan Plan { get; set; }

        /// <summary>
        /// In week order.
        /// </summary>
        public PlanWeek[] Weeks { get; set; }

        /// <summary>
        /// In week order, then day order.
        /// </summary>
        public PlanWorkoutProjection[] Workouts { get; set; }
    }
}
