using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The ride shown small in the main screen while the member browses: name, times and chart.
    /// </summary>
    public class RideMinimizedViewModel : ViewModel
    {
        public RideMinimizedViewModel(IAccessor accessor) : base(accessor)
        {
        }

        string _workoutName;

        public string WorkoutName
        {
            get { return _workoutName; }
            set { this.RaiseAndSetIfChanged(ref _workoutName, value); }
        }

        string _totalTimeFormatted;

        public string TotalTimeFormatted
        {
            get { return _totalTimeFormatted; }
            set { this.RaiseAndSetIfChanged(ref _totalTimeFormatted, value); }
        }

        string _intervalTimeRemainingFormatted;

        public string IntervalTimeRemainingFormatted
        {
            get { return _intervalTimeRemainingFormatted; }
            set { this.RaiseAndSetIfChanged(ref _intervalTimeRemainingFormatted, value); }
        }

        PlotViewModel _plotViewModel;

        public PlotViewModel PlotViewModel
        {
            get { return _plotViewModel; }
            set { this.RaiseAndSetIfChanged(ref _plotViewModel, value); }
        }

        public ReactiveCommand<Unit, Unit> ReturnToRide { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });

        public ReactiveCommand<Unit, Unit> CloseRide { get; } = ReactiveCommand.Create(() => { throw new NotImplementedException(); });
    }
}
