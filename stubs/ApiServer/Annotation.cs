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
        /// <summary>Sick, Injury, Vacation or Note.</summary>
        public string Kind { get; set; }
        /// <summary>#RRGGBB.</summary>
        public string Color { get; set; }
        public string Notes { get; set; }
        /// <summary>Seed form: first day from today, and how many days.</summary>
        [Private] public int DayOffset { get; set; }
        [Private] public int Days { get; set; } = 1;
    }
}
