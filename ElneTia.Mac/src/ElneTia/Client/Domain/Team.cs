/*
 * A team as a SQLite row keyed by Id; TeamMember and TeamWorkout rows refer to it.
 */
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class Team : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsPrivate { get; set; }
    }
}
