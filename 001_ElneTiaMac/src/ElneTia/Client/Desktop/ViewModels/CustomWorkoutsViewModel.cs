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
            // Finding, starting or downloading the workout editor comes with its own issue.
            CreateWorkout = ReactiveCommand.Create(() => throw new NotImplementedException("Opening the workout editor needs the workout creator service."));
            Items.CountChanged.Subscribe(count => WorkoutCount = count).RegisterWith(this);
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

        public string LaunchWorkoutCreatorText => "Launch Workout Creator";

        public string DownloadWorkoutCreatorText => "Download Workout Creator";

        public ReactiveCommand<WorkoutModel, Unit> Select { get; }

        public ReactiveCommand<Unit, Unit> CreateWorkout { get; }
    }
}
