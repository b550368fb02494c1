using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// A coach text of a workout, shown from Start (seconds) for Duration seconds.
    /// </summary>
    public class WorkoutText : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int WorkoutId { get; set; }

        public int Start { get; set; }

        public int Duration { get; set; }

        public string Text { get; set; }
    }
}
