// Stands in for the product's web API: a plan category of a phase (BASE, BUILD or SPECIALTY).
using System.Collections.Generic;

namespace ApiServer
{
    public class PlanCategory : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>BASE, BUILD or SPECIALTY.</summary>
        public string Phase { get; set; }
        /// <summary>Set for SPECIALTY categories (e.g. "Century").</summary>
        public string Specialty { get; set; }
        public string ForRidersWho { get; set; }
        public string Description { get; set; }
        /// <summary>Attribute bars, 0-5 each: endurance, tempo, threshold, vo2max, anaerobic.</summary>
        public Dictionary<string, int> Attributes { get; set; } = new Dictionary<string, int>();
        public int SortOrder { get; set; }
    }
}
