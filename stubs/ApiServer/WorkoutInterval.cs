// Stands in for the product's web API: one interval of a workout, targets as fractions of FTP.
namespace ApiServer
{
    public class WorkoutInterval
    {
        public string Name { get; set; }
        public int Start { get; set; }
        public int End { get; set; }
        public double StartTarget { get; set; }
        /// <summary>Equal to StartTarget for a steady interval, different for a ramp.</summary>
        public double EndTarget { get; set; }
        public string Zone { get; set; }
    }
}
