// Stands in for the product's web API: a workout tag.
namespace ApiServer
{
    public class WorkoutTag : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
