namespace ElneTia.Model.V3
{
    /// <summary>
    /// One second of a ride.
    /// </summary>
    public class WorkoutRecordPointModel
    {
        public int T { get; set; }

        public double Power { get; set; }

        public double HeartRate { get; set; }

        public double Cadence { get; set; }

        public double Speed { get; set; }

        /// <summary>
        /// Target watts; 0 when riding free.
        /// </summary>
        public double Target { get; set; }
    }
}
