// Stands in for the product's web API: a member's mark on a workout; unmarking keeps the row with IsFavorite false.
namespace ApiServer
{
    public class Favorite : Entity, IOwned
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        public int WorkoutId { get; set; }
        public bool IsFavorite { get; set; } = true;
    }
}
