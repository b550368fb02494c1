/*
 * Holds a chart tracker's display state as bindable properties, each raising a change notification
 * only when its value differs. Nothing here computes the values, so the code driving the tracker
 * sets its position, width, texts and visibility.
 */
using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The box that follows the pointer over a workout's chart: where it stands and what it reads.
    /// </summary>
    public class WorkoutTrackerViewModel : ViewModel
    {
        double _xOffset;
        double _trackerWidth;
        string _time;
        string _targetFtpPercent;
        string _targetWatts;
        string _intervalDuration;
        /// <summary>
        /// Starts true, so no box with empty texts shows before the tracker is first placed.
        /// </summary>
        bool _isHidden = true;

        public double XOffset
        {
            get { return _xOffset; }
            set { this.RaiseAndSetIfChanged(ref _xOffset, value); }
        }

        public double TrackerWidth
        {
            get { return _trackerWidth; }
            set { this.RaiseAndSetIfChanged(ref _trackerWidth, value); }
        }

        public string Time
        {
            get { return _time; }
            set { this.RaiseAndSetIfChanged(ref _time, value); }
        }

        public string TargetFtpPercent
        {
            get { return _targetFtpPercent; }
            set { this.RaiseAndSetIfChanged(ref _targetFtpPercent, value); }
        }

        public string TargetWatts
        {
            get { return _targetWatts; }
            set { this.RaiseAndSetIfChanged(ref _targetWatts, value); }
        }

        public string IntervalDuration
        {
            get { return _intervalDuration; }
            set { this.RaiseAndSetIfChanged(ref _intervalDuration, value); }
        }

        public bool IsHidden
        {
            get { return _isHidden; }
            set { this.RaiseAndSetIfChanged(ref _isHidden, value); }
        }
    }
}
