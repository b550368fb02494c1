using System;
using ElneTia.Client.Calendar;
using ElneTia.Model.Enums;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One row of the calendar list: a calendar entry (a day, or one thing on that day) and its
    /// place among the rows of its day.
    /// </summary>
    public class MacOsCalendarItemModel
    {
        public CalendarItem Item { get; set; }

        /// <summary>
        /// Position of this item among the items of its day; the date shows on the first only.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// What the row shows, or null for a day with nothing on it.
        /// </summary>
        public object Content => Item.Content;

        public RacePriority RacePriority { get; set; }

        public bool IsToday => Item.Date.Date == DateTime.Today;

        public bool IsPast => Item.Date.Date < DateTime.Today;
    }
}
