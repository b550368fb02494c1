using System.Collections.Generic;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.Repositories
{
    public interface ISearchModelCache<T> { }
    public interface IFilteredModelCache<T, TFilter> { }
    public interface IIndexedModelCache<T, TKey> { }
    public interface IRideModelCache { }
    /// <summary>
    /// Keeps the ride on screen at hand for the views.
    /// </summary>
    public class RideModelCache : ReactiveUI.ReactiveObject, IRideModelCache
    {
        RideModel _current;

        public RideModel Current
        {
            get { return _current; }
            set { ReactiveUI.IReactiveObjectExtensions.RaiseAndSetIfChanged(this, ref _current, value); }
        }
    }
    public class MemberWorkoutModelCache : IModelCache<MemberWorkoutModel>
    {
        readonly List<MemberWorkoutModel> _data = new List<MemberWorkoutModel>();
        public IEnumerable<MemberWorkoutModel> Data => _data;
    }
    public class TeamMemberWorkoutModelCache : IModelCache<TeamMemberWorkoutModel>, IModelCache<TeamModel>, ISearchModelCache<TeamModel>
    {
        readonly List<TeamMemberWorkoutModel> _data = new List<TeamMemberWorkoutModel>();
        readonly List<TeamModel> _teams = new List<TeamModel>();
        public IEnumerable<TeamMemberWorkoutModel> Data => _data;
        IEnumerable<TeamModel> IModelCache<TeamModel>.Data => _teams;
    }
    public class WorkoutModelCache : IFilteredModelCache<WorkoutModel, WorkoutFilterModel>, IIndexedModelCache<WorkoutModel, int>, IModelCache<WorkoutModel>
    {
        readonly List<WorkoutModel> _data = new List<WorkoutModel>();
        public IEnumerable<WorkoutModel> Data => _data;
    }
    public class WorkoutRecordModelCache : IIndexedModelCache<WorkoutRecordModel, string>, ISearchModelCache<WorkoutRecordModel>, IModelCache<WorkoutRecordModel>
    {
        readonly List<WorkoutRecordModel> _data = new List<WorkoutRecordModel>();
        public IEnumerable<WorkoutRecordModel> Data => _data;
    }
    public class VideoGroupModelCache : ISearchModelCache<VideoGroupModel>, IModelCache<VideoGroupModel>
    {
        readonly List<VideoGroupModel> _data = new List<VideoGroupModel>();
        public IEnumerable<VideoGroupModel> Data => _data;
    }
    public class TrainerSettingsModelCache : IModelCache<TrainerSettingsModel>
    {
        readonly List<TrainerSettingsModel> _data = new List<TrainerSettingsModel>();
        public IEnumerable<TrainerSettingsModel> Data => _data;
    }
}
