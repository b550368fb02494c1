using ElneTia.Adapter;

namespace ElneTia.Client.Api.Adapters
{
    public class WorkoutRecordAdapter : ISyncAdapter<ElneTia.Client.Domain.WorkoutRecord, ElneTia.Model.V3.WorkoutRecordModel> { }
}
