namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// One interval of a ridden workout as the interval list shows it, values already formatted.
    /// </summary>
    public class IntervalModel
    {
        public string Name { get; set; }
        public string Duration { get; set; }
        public string NormalizedPower { get; set; }
        public string Power { get; set; }
        public string TargetPower { get; set; }
        public string HeartRate { get; set; }
        public string Cadence { get; set; }
        public string Kj { get; set; }
        public string Tss { get; set; }
    }
}
