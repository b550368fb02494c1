// Stands in for the product's web API: one week of a plan with its tips and totals.
namespace ApiServer
{
    public class PlanWeek : Entity
    {
        public int Id { get; set; }
        public int PlanId { get; set; }
        public int Week { get; set; }
        public string Tips { get; set; }
        public double Tss { get; set; }
        public double Hours { get; set; }
        public int Rides { get; set; }
    }
}
