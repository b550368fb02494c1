namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A team with the workouts it shares.
    /// </summary>
    public class TeamGroupModel
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public int WorkoutCount { get; set; }
        public bool IsPrivate { get; set; }
    }
}
