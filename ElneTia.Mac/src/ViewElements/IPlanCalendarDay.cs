/*
 * Exposes the day of the week for a plan calendar day as an int.
 */
using System;

namespace ElneTia.Mac.ViewElements
{
    public interface IPlanCalendarDay
    {
        int DayOfWeek { get; }
    }
}
