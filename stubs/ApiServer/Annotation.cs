// Stands in for the product's web API: a calendar annotation (illness, vacation, note) over one or more days.
using System;

namespace ApiServer
{
    public class Annotation : Entity, IOwned
    {
        public int Id { get; set; }
        public int MemberId { get; set; }
        /// <summary>Local calendar dates (midnight, no offset), both inclusive.</summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Title { get; set; }
        /// <summary>The calendar's colour for it, 1 to 8, as the program stores it.</summary>
        public int StyleIndex { get; set; }
        public string Notes { get; set; }
        /// <summary>Seed form: first day from today, and how many days.</summary>
        [Private] public int DayOffset { get; set; }
        [Private] public int Days { get; set; } = 1;
    }
}
