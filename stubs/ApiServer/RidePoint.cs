// Stands in for the product's web API: one second of a recorded ride.
namespace ApiServer
{
    public class RidePoint
    {
        /// <summary>Seconds from the start.</summary>
        public int T { get; set; }
        public double Power { get; set; }
        public double HeartRate { get; set; }
        public double Cadence { get; set; }
        /// <summary>km/h, as the program's devices give it.</summary>
        public double Speed { get; set; }
        /// <summary>Target watts (0 when free riding).</summary>
        public double Target { get; set; }
    }
}
