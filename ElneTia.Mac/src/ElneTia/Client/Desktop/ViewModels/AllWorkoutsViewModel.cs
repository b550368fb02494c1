/*
 * Keeps a list of workouts in step with the shared filters. Each filter change, and each save
 * reported by the member workout service (moved onto the main thread), runs Load with the current
 * filter. Load asks the filtered model cache for the matching workouts, replaces the contents of
 * Items with them, and writes their count to the filters. Items' CountChanged mirrors the list
 * size into WorkoutCount, and Select opens the chosen workout through WorkoutViewModel.Show.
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
    /// The tab listing every workout that passes the filters and the search.
    /// </summary>
    public class AllWorkoutsViewModel : ViewModel, IWorkoutsViewModel, ITitled
    {
        bool _isLoading;
        int _workoutCount;

        public AllWorkoutsViewModel(IAccessor accessor) : base(accessor)
        {
            // The empty-state view model is tied to this one's lifetime through RegisterWith, as
            // are the subscriptions below.
            EmptyViewModel = accessor.Get<WorkoutsEmptyViewModel>().RegisterWith(this);
            Select = ReactiveCommand.Create<WorkoutModel>(workout => WorkoutViewModel.Show(Accessor, workout));
            // WorkoutCount follows every change to Items' count as Load clears and refills the
            // list.
            Items.CountChanged.Subscribe(count => WorkoutCount = count).RegisterWith(this);

            // Again when a row's favourite is stored.
            Filters.FilterChanged
                .Merge(accessor.Get<IMemberWorkoutModelService>().Saved.ObserveOn(RxApp.MainThreadScheduler).Select(_ => Filters.Filter))
                .Subscribe(Load).RegisterWith(this);
        }

        /// <summary>
        /// Resolved through the accessor on each use rather than held in a field, so every read
        /// goes to whatever instance the accessor hands out.
        /// </summary>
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
            // ToArray runs the cache query once, before Items is touched, so the rows added and
            // the count written below come from the same result.
            var workouts = Accessor.Get<IFilteredModelCache<WorkoutModel, WorkoutFilterModel>>().Get(filter).ToArray();
            Items.Clear();
            foreach (var workout in workouts)
                Items.Add(workout);
            // The filters show the full result length as text, so twelve matching workouts give
            // "12".
            Filters.CountFormatted = workouts.Length.ToString();
        }

        public string Title => "All Workouts";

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

        public WorkoutsEmptyViewModel EmptyViewModel { get; }

        public ReactiveCommand<WorkoutModel, Unit> Select { get; }
    }
}
