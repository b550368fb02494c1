namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A publisher's group of video workouts.
    /// </summary>
    public class VideoGroupModel
    {
        public string Description { get; set; }
        public int WorkoutCount { get; set; }
        public object Logo { get; set; }
    }
}
