// Stands in for the product's web API: a workout's tag; a SortOrder marks the workout's place in a progression.
namespace ApiServer
{
    public class WorkoutTagLink
    {
        public int TagId { get; set; }
        public int? SortOrder { get; set; }
    }
}
