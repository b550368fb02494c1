/*
 * A workout text placed on the timeline by its Start and Duration.
 */
namespace ElneTia.Model.V2
{
    public class WorkoutTextModel
    {
        public int Start { get; set; }

        public int Duration { get; set; }

        public string Text { get; set; }
    }
}
