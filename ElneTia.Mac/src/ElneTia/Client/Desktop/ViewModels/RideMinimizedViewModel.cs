using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using OxyPlot;
using OxyPlot.Series;
using ReactiveUI;
using ElneTia.Client.Desktop.Repositories;
using ElneTia.Client.Interfaces;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using ElneTia.Mac;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The ride shown small in the main screen while the member browses: name, times and chart.
    /// </summary>
    public class RideMinimizedViewModel : ViewModel
    {
        NavigationViewModel _navigation;
        RideViewModel _ride;

        public RideMinimizedViewModel(IAccessor accessor) : base(accessor)
        {
            ReturnToRide = ReactiveCommand.Create(() =>
            {
                Hide();
                // The closed screen's view model was disposed: the ride comes back on a new one.
                RideViewModel.Show(Accessor, _ride.Model);
            });
            CloseRide = ReactiveCommand.Create(() =>
            {
                Hide();
                AppDelegate.MainWindowController.CloseRide(_ride.Model, false);
                Accessor.Get<IRideService>().CloseCurrentPlayer().DoNotAwait();
            });
        }

        /// <summary>
        /// Puts the tile of a ride whose screen was closed in the navigation panel. It follows the ride's
        /// name and times, with a chart of its own (a plot model belongs to one view), until the ride
        /// comes back, ends, or another ride takes its place.
        /// </summary>
        public void Show(NavigationViewModel navigation, RideViewModel ride)
        {
            _navigation = navigation;
            _ride = ride;
            ride.WhenAnyValue(x => x.WorkoutName).Subscribe(x => WorkoutName = x).RegisterWith(this);
            ride.WhenAnyValue(x => x.TotalTimeFormatted).Subscribe(x => TotalTimeFormatted = x).RegisterWith(this);
            ride.WhenAnyValue(x => x.IntervalTimeRemainingFormatted).Subscribe(x => IntervalTimeRemainingFormatted = x).RegisterWith(this);
            PlotViewModel = new PlotViewModel { PlotModel = Copy(ride.PlotViewModel.PlotModel) };
            Accessor.Get<RideModelCache>().WhenAnyValue(x => x.Current)
                .Where(x => x != ride.Model)
                .Take(1)
                .Subscribe(_ => Hide())
                .RegisterWith(this);
            navigation.RideMinimizedViewModel = this;
        }

        void Hide()
        {
            if (_navigation.RideMinimizedViewModel == this)
                _navigation.RideMinimizedViewModel = null;
            Dispose();
        }

        static PlotModel Copy(PlotModel model)
        {
            var copy = new PlotModel();
            foreach (var series in model?.Series.OfType<DataPointSeries>() ?? Enumerable.Empty<DataPointSeries>())
            {
                var line = new LineSeries { Title = series.Title };
                line.Points.AddRange(series.Points);
                copy.Series.Add(line);
            }
            return copy;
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

        public ReactiveCommand<Unit, Unit> ReturnToRide { get; }

        public ReactiveCommand<Unit, Unit> CloseRide { get; }
    }
}
