namespace ElneTia.Client.Calendar
{
    public interface ICalendarDataSource { }
    public class EagerCalendarDataSource : ICalendarDataSource { }
}
