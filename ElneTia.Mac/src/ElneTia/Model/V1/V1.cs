/*
 * Declares two V1 model classes that carry no properties of their own.
 */
namespace ElneTia.Model.V1
{
    public class CalendarRecurrenceModel { }
    public class PlannedActivityGroupModel { }
}
