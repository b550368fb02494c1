/*
 * Holds the ride's power bar values as ReactiveUI properties that raise a change notice only when
 * a value differs, so a bound bar redraws only on real changes. RideViewModel.Apply writes
 * CurrentPercentage and TargetPercentage on each player update.
 */
using ReactiveUI;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The ride's power bar: current, target and average power as shares of the bar, and its
    /// colour.
    /// </summary>
    public class PowerViewModel : ViewModel
    {
        double _currentPercentage;

        /// <summary>
        /// The filled share of the bar. Apply caps it at 1, so power above the bar's top shows as a
        /// full bar.
        /// </summary>
        public double CurrentPercentage
        {
            get { return _currentPercentage; }
            set { this.RaiseAndSetIfChanged(ref _currentPercentage, value); }
        }

        double _targetPercentage;

        /// <summary>
        /// The target mark's share of the same bar. Apply computes it against the same top as
        /// CurrentPercentage, so the two are comparable.
        /// </summary>
        public double TargetPercentage
        {
            get { return _targetPercentage; }
            set { this.RaiseAndSetIfChanged(ref _targetPercentage, value); }
        }

        double _averagePercentage;

        public double AveragePercentage
        {
            get { return _averagePercentage; }
            set { this.RaiseAndSetIfChanged(ref _averagePercentage, value); }
        }

        bool _showAverage;

        public bool ShowAverage
        {
            get { return _showAverage; }
            set { this.RaiseAndSetIfChanged(ref _showAverage, value); }
        }

        Color _color;

        public Color Color
        {
            get { return _color; }
            set { this.RaiseAndSetIfChanged(ref _color, value); }
        }
    }
}
