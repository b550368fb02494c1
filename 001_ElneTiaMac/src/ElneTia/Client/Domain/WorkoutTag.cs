namespace ElneTia.Client.Domain
{
    public class WorkoutTag
    {
    }
}
