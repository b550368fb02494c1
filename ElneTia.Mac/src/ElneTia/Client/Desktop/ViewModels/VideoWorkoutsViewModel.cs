/*
 * Drives the video tab: the cached video groups as tiles and, once one is picked, the workouts
 * that pass the current filter and whose VideoPublisherName equals that group's Description. Load
 * rebuilds both lists when the filter changes, when the selection changes after construction, or
 * when a workout is saved. Reload does the same on demand. State follows the selection and the two
 * list counts. It is recomputed after each Load and on every count or selection change.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The video tab: the video publishers as groups, and the workouts of the group picked.
    /// </summary>
    public class VideoWorkoutsViewModel : ViewModel, IWorkoutsViewModel, ITitled
    {
        VideoGroupModel _selectedGroup;
        string _groupName;
        VideoWorkoutsState _state;

        public VideoWorkoutsViewModel(IAccessor accessor) : base(accessor)
        {
            EmptyWorkoutsViewModel = accessor.Get<WorkoutsEmptyViewModel>().RegisterWith(this);
            Select = ReactiveCommand.Create<WorkoutModel>(workout => WorkoutViewModel.Show(Accessor, workout));
            SelectGroup = ReactiveCommand.Create<VideoGroupModel>(group => SelectedGroup = group);
            DeselectGroup = ReactiveCommand.Create(() => { SelectedGroup = null; });

            // The group's Description serves both as the heading and as the publisher name that
            // Load matches workouts against.
            this.WhenAnyValue(x => x.SelectedGroup).Subscribe(group => GroupName = group?.Description).RegisterWith(this);

            var filters = Accessor.Get<FiltersViewModel>();
            // Skip(1) ignores the value WhenAnyValue emits on subscribe. Saved events are moved to
            // the UI thread because Load rewrites the bound lists.
            Observable.Merge(
                    filters.FilterChanged,
                    this.WhenAnyValue(x => x.SelectedGroup).Skip(1).Select(_ => filters.Filter),
                    accessor.Get<IMemberWorkoutModelService>().Saved.ObserveOn(RxApp.MainThreadScheduler).Select(_ => filters.Filter))
                .Subscribe(Load)
                .RegisterWith(this);

            // Fires on subscribe as well, so State holds a value before the first Load. It then
            // tracks every count change during a refill.
            Observable.Merge(
                    GroupModels.CountChanged.Select(_ => Unit.Default),
                    WorkoutModels.CountChanged.Select(_ => Unit.Default),
                    this.WhenAnyValue(x => x.SelectedGroup).Select(_ => Unit.Default))
                .Subscribe(_ => State = GetState())
                .RegisterWith(this);
        }

        /// <summary>
        /// Reads the tiles and the list again from the database, as the filters have it now.
        /// </summary>
        public void Reload()
        {
            Load(Accessor.Get<FiltersViewModel>().Filter);
        }

        /// <summary>
        /// The publishers as tiles, and the picked publisher's workouts that pass the filter.
        /// </summary>
        void Load(WorkoutFilterModel filter)
        {
            // Tiles are taken from the cache as they are, with no per-group counting or filtering.
            var groups = Accessor.Get<IModelCache<VideoGroupModel>>().Data.ToArray();
            // The match is exact string equality against Description, so a publisher name that
            // differs in case or spacing is left out.
            var workouts = SelectedGroup == null
                ? new WorkoutModel[0]
                : Accessor.Get<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>().Get(filter).Where(w => w.VideoPublisherName == SelectedGroup.Description).ToArray();
            // Both arrays are ready before the lists are cleared, and the lists are refilled in
            // place so bindings stay attached.
            GroupModels.Clear();
            foreach (var group in groups)
                GroupModels.Add(group);
            WorkoutModels.Clear();
            foreach (var workout in workouts)
                WorkoutModels.Add(workout);
            // Set again once both lists are complete, since the count notifications during the
            // refill see partial lists.
            State = GetState();
        }

        /// <summary>
        /// A picked group with no listed workouts always gives NoWorkoutFound, whether the filter
        /// hid them or the group has none. NoFavoriteWorkoutAvailable is never returned here.
        /// </summary>
        VideoWorkoutsState GetState()
        {
            if (SelectedGroup == null)
                return GroupModels.Count == 0 ? VideoWorkoutsState.NoWorkoutAvailable : VideoWorkoutsState.GroupListAvailable;
            return WorkoutModels.Count > 0 ? VideoWorkoutsState.WorkoutListAvailable : VideoWorkoutsState.NoWorkoutFound;
        }

        public string Title => "Video Workouts";

        public ReactiveList<VideoGroupModel> GroupModels { get; } = new ReactiveList<VideoGroupModel>();

        public ReactiveList<WorkoutModel> WorkoutModels { get; } = new ReactiveList<WorkoutModel>();

        public VideoGroupModel SelectedGroup
        {
            get { return _selectedGroup; }
            private set { this.RaiseAndSetIfChanged(ref _selectedGroup, value); }
        }

        public string GroupName
        {
            get { return _groupName; }
            private set { this.RaiseAndSetIfChanged(ref _groupName, value); }
        }

        public VideoWorkoutsState State
        {
            get { return _state; }
            private set { this.RaiseAndSetIfChanged(ref _state, value); }
        }

        public WorkoutsEmptyViewModel EmptyWorkoutsViewModel { get; }

        public ReactiveCommand<WorkoutModel, Unit> Select { get; }

        public ReactiveCommand<VideoGroupModel, Unit> SelectGroup { get; }

        public ReactiveCommand<Unit, Unit> DeselectGroup { get; }
    }
}
