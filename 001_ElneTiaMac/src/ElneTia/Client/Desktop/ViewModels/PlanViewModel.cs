using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One plan's page: its names, weekly load, phase, description and weeks.
    /// </summary>
    public class PlanViewModel : ViewModel
    {
        string _abbreviatedName;
        string _shortName;
        int _duration;
        double _tssPerWeek;
        TimeSpan _timePerWeek;
        double _workoutsPerWeek;
        string _description;
        IEnumerable<PlanWeekViewModel> _weeks;

        public PlanViewModel(IAccessor accessor, IPlanNavigation navigation) : base(accessor)
        {
            Navigation = navigation;
            // Adding the plan to the calendar goes through the plan service and sync, which come
            // with their own issues.
            AddToCalendarCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Adding a plan to the calendar needs the plan service."));
        }

        public IPlanNavigation Navigation { get; }

        public PlanPhaseHeaderViewModel PlanPhaseHeaderViewModel { get; } = new PlanPhaseHeaderViewModel();

        public ReactiveCommand<Unit, Unit> AddToCalendarCommand { get; }

        public string AbbreviatedName
        {
            get { return _abbreviatedName; }
            set { this.RaiseAndSetIfChanged(ref _abbreviatedName, value); }
        }

        public string ShortName
        {
            get { return _shortName; }
            set { this.RaiseAndSetIfChanged(ref _shortName, value); }
        }

        /// <summary>
        /// In weeks.
        /// </summary>
        public int Duration
        {
            get { return _duration; }
            set { this.RaiseAndSetIfChanged(ref _duration, value); }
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

        public string Description
        {
            get { return _description; }
            set { this.RaiseAndSetIfChanged(ref _description, value); }
        }

        public IEnumerable<PlanWeekViewModel> Weeks
        {
            get { return _weeks; }
            set { this.RaiseAndSetIfChanged(ref _weeks, value); }
        }
    }
}
