/*
 * A plan category the API syncs, keyed by an int Id; Specialty is held as a string, not as the
 * PlanCategorySpecialty enum.
 */
namespace ElneTia.Model
{
    public class PlanCategoryModel : SyncModel<int>
    {
        public string Name { get; set; }
        public string Phase { get; set; }
        public string Specialty { get; set; }
        public string ForRidersWho { get; set; }
        public string Description { get; set; }
        public System.Collections.Generic.Dictionary<string, int> Attributes { get; set; }
        public int SortOrder { get; set; }
    }
}
