namespace ElneTia.Model.V1
{
    public class AnnotationModel { }
    public class CalendarRecurrenceModel { }
    public class PlannedActivityModel { }
    public class PlannedActivityGroupModel { }
}
