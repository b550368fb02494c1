using System;
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.Client.Domain
{
    /// <summary>
    /// A calendar note over a span of days: sick, injured, on vacation, or a plain note.
    /// </summary>
    public class Annotation : IEntity<int>
    {
        [PrimaryKey]
        public int Id { get; set; }

        public int MemberId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Title { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Which colour of the annotation palette the item is drawn in.
        /// </summary>
        public int StyleIndex { get; set; }
    }
}
