namespace ElneTia.Model
{
    public class PlanModel : SyncModel<int>
    {
        public int CategoryId { get; set; }

        public string Name { get; set; }
    }
}
