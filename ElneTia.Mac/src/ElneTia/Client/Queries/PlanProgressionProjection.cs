using ElneTia.Mac.ViewElements;

namespace ElneTia.Client.Queries
{
    /// <summary>
    /// A progression of plans within a plan category, as the category screen shows it.
    /// </summary>
    public class PlanProgressionProjection
    {
        public VolumeIconVolume ProgressionVolume { get; set; }
    }
}
