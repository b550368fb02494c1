/*
 * A named tag; WorkoutWorkoutTag rows attach it to workouts.
 */
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class WorkoutTag : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
