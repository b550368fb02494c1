/*
 * Keeps the member's own workouts in step with the shared filters. Each filter change, and each
 * save from the member workout service moved to the main thread, reloads with the current filter.
 * Load keeps only the cache results marked IsCustom and replaces Items with them; unlike the
 * all-workouts list it leaves the filters' count untouched. CreateWorkout checks again whether the
 * workout editor is present, updates IsWorkoutCreatorInstalled, then either launches the editor or
 * opens its download page.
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
    /// The tab listing the member's own workouts, with the button that opens or downloads the
    /// workout editor.
    /// </summary>
    public class CustomWorkoutsViewModel : ViewModel, IWorkoutsViewModel, ITitled
    {
        bool _isLoading;
        int _workoutCount;
        bool _isWorkoutCreatorInstalled;

        public CustomWorkoutsViewModel(IAccessor accessor) : base(accessor)
        {
            Select = ReactiveCommand.Create<WorkoutModel>(workout => WorkoutViewModel.Show(Accessor, workout));
            // Launches the workout editor when it is found, else opens its download page.
            CreateWorkout = ReactiveCommand.Create(() =>
            {
                var launcher = Accessor.Get<IAppLauncher>();
                // The check is repeated on each run, here with true passed, so the flag picks up
                // an editor installed or removed since the tab was built.
                IsWorkoutCreatorInstalled = launcher.IsWorkoutCreatorInstalled(true);
                if (IsWorkoutCreatorInstalled)
                    launcher.LaunchWorkoutCreator();
                else
                    Accessor.Get<IUrlService>().OpenWorkoutCreatorDownload();
            });
            // The first check, made without the argument, sets the flag before any command has
            // run.
            IsWorkoutCreatorInstalled = accessor.Get<IAppLauncher>().IsWorkoutCreatorInstalled();
            Items.CountChanged.Subscribe(count => WorkoutCount = count).RegisterWith(this);

            // A save carries no filter of its own, so it is mapped to the filters' current filter
            // and both sources drive the same Load.
            Filters.FilterChanged
                .Merge(accessor.Get<IMemberWorkoutModelService>().Saved.ObserveOn(RxApp.MainThreadScheduler).Select(_ => Filters.Filter))
                .Subscribe(Load).RegisterWith(this);
        }

        FiltersViewModel Filters => Accessor.Get<FiltersViewModel>();

        /// <summary>
        /// Reads the list again from the database, as the filters have it now.
        /// </summary>
        public void Reload()
        {
            Load(Filters.Filter);
        }

        void Load(WorkoutFilterModel filter)
        {
            // The IsCustom test runs after the cache's own filtering, so the filters still apply;
            // with 30 cache matches of which 4 are custom, Items ends with those 4.
            var workouts = Accessor.Get<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>().Get(filter).Where(x => x.IsCustom).ToArray();
            Items.Clear();
            foreach (var workout in workouts)
                Items.Add(workout);
        }

        public string Title => "Custom Workouts";

        public ReactiveList<WorkoutModel> Items { get; } = new ReactiveList<WorkoutModel>();

        public bool IsLoading
        {
            get { return _isLoading; }
            set { this.RaiseAndSetIfChanged(ref _isLoading, value); }
        }

        public int WorkoutCount
        {
            get { return _workoutCount; }
            private set { this.RaiseAndSetIfChanged(ref _workoutCount, value); }
        }

        public bool IsWorkoutCreatorInstalled
        {
            get { return _isWorkoutCreatorInstalled; }
            set { this.RaiseAndSetIfChanged(ref _isWorkoutCreatorInstalled, value); }
        }

        /// <summary>
        /// Labels for the two outcomes of CreateWorkout: launching the editor or downloading it.
        /// </summary>
        public string LaunchWorkoutCreatorText => "Launch Workout Creator";

        public string DownloadWorkoutCreatorText => "Download Workout Creator";

        public ReactiveCommand<WorkoutModel, Unit> Select { get; }

        public ReactiveCommand<Unit, Unit> CreateWorkout { get; }
    }
}
