namespace ElneTia.Client.Domain
{
    public class PlannedActivity
    {
    }
}
