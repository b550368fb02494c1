/*
 * Holds a workout chart's OxyPlot model and two time-axis numbers as bindable properties, each
 * raising a change only when its value differs.
 */
using OxyPlot;
using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// A workout chart: its plot model and where the time axis stands.
    /// </summary>
    public class PlotViewModel : ReactiveObject
    {
        PlotModel _plotModel;

        public PlotModel PlotModel
        {
            get { return _plotModel; }
            set { this.RaiseAndSetIfChanged(ref _plotModel, value); }
        }

        double _timeAxisPosition;

        public double TimeAxisPosition
        {
            get { return _timeAxisPosition; }
            set { this.RaiseAndSetIfChanged(ref _timeAxisPosition, value); }
        }

        /// <summary>
        /// These two doubles change on their own, apart from PlotModel, so moving the time axis
        /// raises no change on PlotModel.
        /// </summary>
        double _timeAbsoluteMaximum;

        public double TimeAbsoluteMaximum
        {
            get { return _timeAbsoluteMaximum; }
            set { this.RaiseAndSetIfChanged(ref _timeAbsoluteMaximum, value); }
        }
    }
}
