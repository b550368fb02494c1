/*
 * Drives the team tab: one tile for each team in the member's team cache and, once a team is
 * picked, that team's workouts that pass the current filter. Load rebuilds both lists from the
 * caches when the filter changes, when the selection changes after construction, or when a workout
 * is saved. Reload does the same on demand. State is recomputed from the selection and the two
 * list counts at the end of Load and whenever a count or the selection changes. That lets the view
 * switch between the empty, tiles, no-results and list layouts.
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
            // Selecting and deselecting only set SelectedGroup; the subscriptions below react to
            // that change by reloading and recomputing State.
            SelectGroup = ReactiveCommand.Create<TeamGroupModel>(group => SelectedGroup = group);
            DeselectGroup = ReactiveCommand.Create(() => { SelectedGroup = null; });
            Join = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenTeams());

            this.WhenAnyValue(x => x.SelectedGroup).Subscribe(group => GroupName = group?.Name).RegisterWith(this);

            var filters = Accessor.Get<FiltersViewModel>();
            // Skip(1) drops the value WhenAnyValue emits on subscribe, so construction itself does
            // not run Load. Saved is moved to the UI thread because Load rewrites the bound lists.
            Observable.Merge(
                    filters.FilterChanged,
                    this.WhenAnyValue(x => x.SelectedGroup).Skip(1).Select(_ => filters.Filter),
                    accessor.Get<IMemberWorkoutModelService>().Saved.ObserveOn(RxApp.MainThreadScheduler).Select(_ => filters.Filter))
                .Subscribe(Load)
                .RegisterWith(this);

            // WhenAnyValue fires at once, so State is set before any Load runs. The Clear and Add
            // calls in Load then fire this again for every count change.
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
        /// The member's teams as tiles with their workout counts, and the picked team's workouts that
        /// pass the filter.
        /// </summary>
        void Load(WorkoutFilterModel filter)
        {
            var cache = Accessor.Get<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>();
            // Tile counts come from a fresh default filter, not the active one, so a tile's count
            // does not move with the filter or search.
            var allWorkouts = cache.Get(new WorkoutFilterModel()).ToArray();
            // Teams are matched by name. A workout listing two team names adds one to each of
            // those two tiles.
            var groups = Accessor.Get<IModelCache<TeamModel>>().Data.Select(x => new TeamGroupModel
            {
                Name = x.Name,
                Description = x.Description,
                IsPrivate = x.IsPrivate,
                WorkoutCount = allWorkouts.Count(w => w.Teams.Contains(x.Name))
            }).ToArray();
            // With no team picked the list stays empty. Otherwise the active filter applies first
            // and the team-name match second.
            var workouts = SelectedGroup == null ? new WorkoutModel[0] : cache.Get(filter).Where(w => w.Teams.Contains(SelectedGroup.Name)).ToArray();
            // Both arrays are built before anything is cleared, so a throwing cache read leaves
            // the previous tiles and list in place.
            GroupModels.Clear();
            foreach (var group in groups)
                GroupModels.Add(group);
            WorkoutModels.Clear();
            foreach (var workout in workouts)
                WorkoutModels.Add(workout);
            // Set once more after both lists are complete, because the count notifications during
            // the refill see half-built lists.
            State = GetState();
        }

        /// <summary>
        /// With no selection, the tile count chooses between Empty and GroupsSelection. With a
        /// selection, any listed workout gives WorkoutsList.
        /// </summary>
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

        /// <summary>
        /// Refilled in place rather than replaced, so view bindings and the CountChanged
        /// subscriptions stay attached.
        /// </summary>
        public ReactiveList<TeamGroupModel> GroupModels { get; } = new ReactiveList<TeamGroupModel>();

        public ReactiveList<WorkoutModel> WorkoutModels { get; } = new ReactiveList<WorkoutModel>();

        /// <summary>
        /// Load builds new tile objects each time and leaves this reference as it is. GetState
        /// therefore reads the WorkoutCount from the tile that was picked.
        /// </summary>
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
