/*
 * A synced training plan keyed by an int Id, with CategoryId holding its category's Id; the
 * per-week figures are doubles, so they may be fractional.
 */
namespace ElneTia.Model
{
    public class PlanModel : SyncModel<int>
    {
        public int CategoryId { get; set; }

        public string Name { get; set; }
        public string Volume { get; set; }
        public string Description { get; set; }
        public int Weeks { get; set; }
        public double TssPerWeek { get; set; }
        public double HoursPerWeek { get; set; }
        public double RidesPerWeek { get; set; }
    }
}
