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
    /// The team tab: the member's teams as groups, and the workouts of the team picked.
    /// </summary>
    public class TeamWorkoutsViewModel : ViewModel, IWorkoutsViewModel, ITitled
    {
        TeamGroupModel _selectedGroup;
        string _groupName;
        TeamWorkoutsState _state;

        public TeamWorkoutsViewModel(IAccessor accessor) : base(accessor)
        {
            EmptyWorkoutsViewModel = accessor.Get<WorkoutsEmptyViewModel>().RegisterWith(this);
            Select = ReactiveCommand.Create<WorkoutModel>(workout => WorkoutViewModel.Show(Accessor, workout));
            // The workouts of the group picked come from the team cache with the sync issue.
            SelectGroup = ReactiveCommand.Create<TeamGroupModel>(group => SelectedGroup = group);
            DeselectGroup = ReactiveCommand.Create(() => { SelectedGroup = null; });
            Join = ReactiveCommand.Create(() => throw new NotImplementedException("Joining a team needs the team service."));

            this.WhenAnyValue(x => x.SelectedGroup).Subscribe(group => GroupName = group?.Name).RegisterWith(this);

            Observable.Merge(
                    GroupModels.CountChanged.Select(_ => Unit.Default),
                    WorkoutModels.CountChanged.Select(_ => Unit.Default),
                    this.WhenAnyValue(x => x.SelectedGroup).Select(_ => Unit.Default))
                .Subscribe(_ => State = GetState())
                .RegisterWith(this);
        }

        TeamWorkoutsState GetState()
        {
            if (SelectedGroup == null)
                return GroupModels.Count == 0 ? TeamWorkoutsState.Empty : TeamWorkoutsState.GroupsSelection;
            if (WorkoutModels.Count > 0)
                return TeamWorkoutsState.WorkoutsList;
            // The team has workouts, but the filters or the search hide them all.
            return SelectedGroup.WorkoutCount > 0 ? TeamWorkoutsState.GroupSelectedNoResults : TeamWorkoutsState.GroupSelectedEmpty;
        }

        public string Title => "Team Workouts";

        public ReactiveList<TeamGroupModel> GroupModels { get; } = new ReactiveList<TeamGroupModel>();

        public ReactiveList<WorkoutModel> WorkoutModels { get; } = new ReactiveList<WorkoutModel>();

        public TeamGroupModel SelectedGroup
        {
            get { return _selectedGroup; }
            private set { this.RaiseAndSetIfChanged(ref _selectedGroup, value); }
        }

        public string GroupName
        {
            get { return _groupName; }
            private set { this.RaiseAndSetIfChanged(ref _groupName, value); }
        }

        public TeamWorkoutsState State
        {
            get { return _state; }
            private set { this.RaiseAndSetIfChanged(ref _state, value); }
        }

        public WorkoutsEmptyViewModel EmptyWorkoutsViewModel { get; }

        public ReactiveCommand<WorkoutModel, Unit> Select { get; }

        public ReactiveCommand<TeamGroupModel, Unit> SelectGroup { get; }

        public ReactiveCommand<Unit, Unit> DeselectGroup { get; }

        public ReactiveCommand<Unit, Unit> Join { get; }
    }
}
