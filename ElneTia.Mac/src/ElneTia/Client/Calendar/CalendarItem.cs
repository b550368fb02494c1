using System;

namespace ElneTia.Client.Calendar
{
    /// <summary>
    /// One entry of the calendar: its day and what is on it (a workout, ride, annotation or
    /// planned activity), or null content for a day with nothing on it.
    /// </summary>
    public class CalendarItem
    {
        public DateTime Date { get; set; }

        public object Content { get; set; }
    }
}
