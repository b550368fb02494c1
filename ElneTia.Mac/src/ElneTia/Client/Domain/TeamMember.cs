/*
 * Links a member to a team as a SQLite row keyed by Id.
 */
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    public class TeamMember : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int TeamId { get; set; }

        public int MemberId { get; set; }
    }
}
