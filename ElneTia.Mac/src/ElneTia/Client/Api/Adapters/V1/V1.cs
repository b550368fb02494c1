/*
 * Declares lookups, an empty bundle type and adapters that have no members. Each adapter states
 * only the local type and API model it pairs, as IAdapter type arguments.
 */
using ElneTia.Adapter;
using ElneTia.Client.Domain;
using ElneTia.Lookup;
using ElneTia.Model;
using ElneTia.Shared.Services.Domain;

namespace ElneTia.Client.Api.Adapters.V1
{
    public class TeamLookup : ILookup { }
    public class TrainerLookup : ILookup { }
    public class PlanLookup : ILookup { }
    /// <summary>
    /// Empty class that serves only as CourseDataAdapter's local type.
    /// </summary>
    public class CourseDataBundle { }
    public class AntManufacturerAdapter : IAdapter<AntManufacturer, AntManufacturerModel> { }
    public class CourseDataAdapter : IAdapter<CourseDataBundle, SimpleFilePointModel> { }
    public class DeviceDetailAdapter : IAdapter<DeviceDetail, DeviceDetailModel> { }
    public class DynamicContentAdapter : IAdapter<DynamicContent, DynamicContentModel> { }
    public class IntervalDataAdapter : IAdapter<IntervalData, IntervalModel> { }
    public class PlanAdapter : IAdapter<Plan, PlanModel> { }
    public class PlanCategoryAdapter : IAdapter<PlanCategory, PlanCategoryModel> { }
    public class TeamAdapter : IAdapter<Team, TeamModel> { }
    public class TrainerAdapter : IAdapter<Trainer, TrainerModel> { }
    public class WorkoutDataAdapter : IAdapter<WorkoutData, WorkoutDataModel> { }
    /// <summary>
    /// A second adapter for WorkoutData. It differs from WorkoutDataAdapter only in its model type,
    /// so the two are told apart by type arguments.
    /// </summary>
    public class WorkoutDataJsonAdapter : IAdapter<WorkoutData, WorkoutPointModel> { }
    public class WorkoutDataBundleAdapter : IAdapter<WorkoutDataBundle, JsonPackageModel> { }
    /// <summary>
    /// Same pattern for WorkoutDataBundle: JsonFullStoragePackageModel here, JsonPackageModel
    /// above.
    /// </summary>
    public class WorkoutDataBundleJsonAdapter : IAdapter<WorkoutDataBundle, JsonFullStoragePackageModel> { }
    public class NotesAdapter : IAdapter<WorkoutRecord, NoteUpdateModel> { }
}
