namespace ElneTia.Model.V3
{
    public class WorkoutRecordModel { }
}
