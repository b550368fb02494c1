/*
 * Links a member to a workout as a SQLite row keyed by Id, and records whether the member marked
 * it a favourite.
 */
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class MemberWorkout : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int MemberId { get; set; }

        public int WorkoutId { get; set; }

        public bool IsFavorite { get; set; }
    }
}
