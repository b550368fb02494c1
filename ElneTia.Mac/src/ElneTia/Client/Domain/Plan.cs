/*
 * A training plan kept as a SQLite row keyed by Id, with its name, volume, HTML description,
 * length in weeks and weekly load.
 */
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class Plan : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        /// <summary>
        /// Ties the plan to its PlanCategory; IPlanRepository.FindAll selects plans by their
        /// categories.
        /// </summary>
        public int CategoryId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// low, mid or high.
        /// </summary>
        public string Volume { get; set; }

        /// <summary>
        /// HTML.
        /// </summary>
        public string Description { get; set; }

        public int Weeks { get; set; }

        public double TssPerWeek { get; set; }

        public double HoursPerWeek { get; set; }

        public double RidesPerWeek { get; set; }
    }
}
