using System.Collections.Generic;

namespace ElneTia.Client.Calendar
{
    /// <summary>
    /// The calendar's entries, day by day in date order.
    /// </summary>
    public interface ICalendarDataSource
    {
        IReadOnlyList<CalendarItem> GetItems();
    }
}
