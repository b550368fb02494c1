using System.Collections.Generic;

namespace ElneTia.Model
{
    public class TeamModel : SyncModel<int>
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsPrivate { get; set; }

        public List<int> WorkoutIds { get; set; } = new List<int>();

        /// <summary>
        /// Whether the signed-in member belongs to the team.
        /// </summary>
        public bool IsMember { get; set; }
    }
}
