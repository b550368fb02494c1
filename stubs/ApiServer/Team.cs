// Stands in for the product's web API: a team with its workouts and members.
using System.Collections.Generic;

namespace ApiServer
{
    public class Team : Entity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPrivate { get; set; }
        public List<int> WorkoutIds { get; set; } = new List<int>();
        [Private] public List<int> MemberIds { get; set; } = new List<int>();

        public bool Sees(Member m) => !IsPrivate || MemberIds.Contains(m.Id);

        /// <summary>The form a member reads: with its workout count and whether the member belongs to it.</summary>
        public object ViewFor(Member m) => new
        {
            Id, Name, Description, IsPrivate, WorkoutIds, WorkoutCount = WorkoutIds.Count,
            MemberCount = MemberIds.Count, IsMember = MemberIds.Contains(m.Id), Modified, Deleted
        };
    }
}
