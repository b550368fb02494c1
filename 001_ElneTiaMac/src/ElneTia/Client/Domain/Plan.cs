using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class Plan : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int CategoryId { get; set; }

        public string Name { get; set; }
    }
}
