/*
 * An empty domain class with no properties, fields or methods of its own.
 */
namespace ElneTia.Client.Domain
{
    public class CalendarRecurrence
    {
    }
}
