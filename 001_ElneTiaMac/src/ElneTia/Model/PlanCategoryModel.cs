namespace ElneTia.Model
{
    public class PlanCategoryModel : SyncModel<int>
    {
        public string Name { get; set; }
    }
}
