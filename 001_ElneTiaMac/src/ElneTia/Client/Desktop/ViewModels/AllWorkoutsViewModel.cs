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
    /// The tab listing every workout that passes the filters and the search.
    /// </summary>
    public class AllWorkoutsViewModel : ViewModel, IWorkoutsViewModel, ITitled
    {
        bool _isLoading;
        int _workoutCount;

        public AllWorkoutsViewModel(IAccessor accessor) : base(accessor)
        {
            EmptyViewModel = accessor.Get<WorkoutsEmptyViewModel>().RegisterWith(this);
            Select = ReactiveCommand.Create<WorkoutModel>(workout => WorkoutViewModel.Show(Accessor, workout));
            Items.CountChanged.Subscribe(count => WorkoutCount = count).RegisterWith(this);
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
