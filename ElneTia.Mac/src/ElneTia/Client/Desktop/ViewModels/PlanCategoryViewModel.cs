/*
 * Carries one sub-category's display data as bindable properties, which
 * PlanCategoryPlansViewModel.Load fills in a single object initializer. The data is the texts, a
 * length, six zone weights and two lists of plans. Plans are split between Progressions, grouped
 * by volume, and NonProgressionPlans, whose volume text matched no known level. Each setter raises
 * a change only when the value differs.
 */
using System.Collections.Generic;
using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One sub-category on the category screen: who it is for, its length, how it weighs the
    /// power zones (0 to 10 each) and its plans.
    /// </summary>
    public class PlanCategoryViewModel : ViewModel
    {
        string _name;
        string _forRidersWho;
        string _description;
        /// <summary>
        /// Load sets this to the most weeks among the category's plans, or to 0 when the category
        /// has none.
        /// </summary>
        int _duration;
        /// <summary>
        /// Load fills each zone by doubling a category attribute, so an attribute of 4 shows here
        /// as 8.
        /// </summary>
        int _enduranceZone;
        int _sustainedPowerZone;
        int _thresholdZone;
        int _v02MaxZone;
        /// <summary>
        /// Load gives HighPowerZone and BurstPowerZone the same value, both taken from the
        /// anaerobic attribute.
        /// </summary>
        int _highPowerZone;
        int _burstPowerZone;
        /// <summary>
        /// Both lists start empty rather than null, so bindings see no items until they are set.
        /// </summary>
        IEnumerable<PlanProgressionViewModel> _progressions = new PlanProgressionViewModel[0];
        IEnumerable<PlanSummaryViewModel> _nonProgressionPlans = new PlanSummaryViewModel[0];

        public string Name
        {
            get { return _name; }
            set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        public string ForRidersWho
        {
            get { return _forRidersWho; }
            set { this.RaiseAndSetIfChanged(ref _forRidersWho, value); }
        }

        public string Description
        {
            get { return _description; }
            set { this.RaiseAndSetIfChanged(ref _description, value); }
        }

        /// <summary>
        /// In weeks.
        /// </summary>
        public int Duration
        {
            get { return _duration; }
            set { this.RaiseAndSetIfChanged(ref _duration, value); }
        }

        public int EnduranceZone
        {
            get { return _enduranceZone; }
            set { this.RaiseAndSetIfChanged(ref _enduranceZone, value); }
        }

        public int SustainedPowerZone
        {
            get { return _sustainedPowerZone; }
            set { this.RaiseAndSetIfChanged(ref _sustainedPowerZone, value); }
        }

        public int ThresholdZone
        {
            get { return _thresholdZone; }
            set { this.RaiseAndSetIfChanged(ref _thresholdZone, value); }
        }

        public int V02MaxZone
        {
            get { return _v02MaxZone; }
            set { this.RaiseAndSetIfChanged(ref _v02MaxZone, value); }
        }

        public int HighPowerZone
        {
            get { return _highPowerZone; }
            set { this.RaiseAndSetIfChanged(ref _highPowerZone, value); }
        }

        public int BurstPowerZone
        {
            get { return _burstPowerZone; }
            set { this.RaiseAndSetIfChanged(ref _burstPowerZone, value); }
        }

        public IEnumerable<PlanProgressionViewModel> Progressions
        {
            get { return _progressions; }
            set { this.RaiseAndSetIfChanged(ref _progressions, value); }
        }

        /// <summary>
        /// Holds the plans whose Volume text did not parse to a known volume level.
        /// </summary>
        public IEnumerable<PlanSummaryViewModel> NonProgressionPlans
        {
            get { return _nonProgressionPlans; }
            set { this.RaiseAndSetIfChanged(ref _nonProgressionPlans, value); }
        }
    }
}
