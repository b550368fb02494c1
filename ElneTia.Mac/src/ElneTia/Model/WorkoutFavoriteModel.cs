/*
 * A synced favorite mark linking a member to a workout, either on or off.
 */
namespace ElneTia.Model
{
    public class WorkoutFavoriteModel : SyncModel<int>
    {
        public int MemberId { get; set; }

        public int WorkoutId { get; set; }

        public bool IsFavorite { get; set; }
    }
}
