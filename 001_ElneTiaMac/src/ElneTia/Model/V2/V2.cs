namespace ElneTia.Model.V2
{
    public class MemberModel { }
    public class WorkoutModel { }
}
