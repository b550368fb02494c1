/*
 * One week of a synced plan, found by PlanId and Week; Rides is whole, while Tss and Hours are
 * doubles.
 */
namespace ElneTia.Model
{
    public class PlanWeekModel : SyncModel<int>
    {
        public int PlanId { get; set; }

        public int Week { get; set; }
        public string Tips { get; set; }
        public double Tss { get; set; }
        public double Hours { get; set; }
        public int Rides { get; set; }
    }
}
