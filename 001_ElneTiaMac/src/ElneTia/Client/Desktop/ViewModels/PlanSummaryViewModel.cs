using System;
using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One plan's button on the category screen: its short name and weekly load.
    /// </summary>
    public class PlanSummaryViewModel : ViewModel
    {
        int _id;
        string _shortName;
        double _tssPerWeek;
        TimeSpan _timePerWeek;
        double _workoutsPerWeek;

        public int Id
        {
            get { return _id; }
            set { this.RaiseAndSetIfChanged(ref _id, value); }
        }

        public string ShortName
        {
            get { return _shortName; }
            set { this.RaiseAndSetIfChanged(ref _shortName, value); }
        }

        public double TssPerWeek
        {
            get { return _tssPerWeek; }
            set { this.RaiseAndSetIfChanged(ref _tssPerWeek, value); }
        }

        public TimeSpan TimePerWeek
        {
            get { return _timePerWeek; }
            set { this.RaiseAndSetIfChanged(ref _timePerWeek, value); }
        }

        public double WorkoutsPerWeek
        {
            get { return _workoutsPerWeek; }
            set { this.RaiseAndSetIfChanged(ref _workoutsPerWeek, value); }
        }
    }
}
