using ElneTia.Adapter;

namespace ElneTia.Client.Api.Adapters.V2
{
    public class MemberAdapter : ISyncAdapter<ElneTia.Client.Domain.Member, ElneTia.Model.V2.MemberModel> { }
    public class WorkoutAdapter : ISyncAdapter<ElneTia.Client.Domain.Workout, ElneTia.Model.V2.WorkoutModel> { }
}
