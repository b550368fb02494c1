using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class PlanCategory : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// BASE, BUILD or SPECIALTY.
        /// </summary>
        public string Phase { get; set; }

        /// <summary>
        /// Set for SPECIALTY categories.
        /// </summary>
        public string Specialty { get; set; }

        public string ForRidersWho { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The attribute bars, 0 to 5 each.
        /// </summary>
        public int Endurance { get; set; }

        public int Tempo { get; set; }

        public int Threshold { get; set; }

        public int Vo2Max { get; set; }

        public int Anaerobic { get; set; }

        public int SortOrder { get; set; }
    }
}
