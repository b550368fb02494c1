using System;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// What the rider did in an interval just finished, against what the interval asked for.
    /// </summary>
    public class IntervalSummaryModel
    {
        public string Name { get; set; }
        public TimeSpan Duration { get; set; }
        public int? AveragePower { get; set; }
        public int? TargetPower { get; set; }
        public int? HeartRate { get; set; }
        public int? Cadence { get; set; }
    }
}
