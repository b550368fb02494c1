using System;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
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
            // The workouts of the group picked come from the video group cache with the sync issue.
            SelectGroup = ReactiveCommand.Create<VideoGroupModel>(group => SelectedGroup = group);
            DeselectGroup = ReactiveCommand.Create(() => { SelectedGroup = null; });

            this.WhenAnyValue(x => x.SelectedGroup).Subscribe(group => GroupName = group?.Description).RegisterWith(this);

            Observable.Merge(
                    GroupModels.CountChanged.Select(_ => Unit.Default),
                    WorkoutModels.CountChanged.Select(_ => Unit.Default),
                    this.WhenAnyValue(x => x.SelectedGroup).Select(_ => Unit.Default))
                .Subscribe(_ => State = GetState())
                .RegisterWith(this);
        }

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
