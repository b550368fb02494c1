// Stands in for the product's web API: a coach text shown during a workout.
namespace ApiServer
{
    public class WorkoutText
    {
        public int Start { get; set; }
        public int Duration { get; set; } = 10;
        public string Text { get; set; }
    }
}
