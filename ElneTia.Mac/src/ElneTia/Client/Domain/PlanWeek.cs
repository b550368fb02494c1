/*
 * One week of a plan as a SQLite row, tied to its Plan by PlanId, with that week's TSS, hours,
 * rides and HTML tips.
 */
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class PlanWeek : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int PlanId { get; set; }

        public int Week { get; set; }

        /// <summary>
        /// HTML.
        /// </summary>
        public string Tips { get; set; }

        public double Tss { get; set; }

        public double Hours { get; set; }

        public int Rides { get; set; }
    }
}
