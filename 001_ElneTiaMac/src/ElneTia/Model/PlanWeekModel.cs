namespace ElneTia.Model
{
    public class PlanWeekModel : SyncModel<int>
    {
        public int PlanId { get; set; }

        public int Week { get; set; }
    }
}
