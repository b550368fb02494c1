using System;
using ReactiveUI;
using ElneTia.Client.Domain;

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

        /// <summary>
        /// The plan's button under its category.
        /// </summary>
        internal static PlanSummaryViewModel From(Plan plan, PlanCategory category) => new PlanSummaryViewModel
        {
            Id = plan.Id,
            ShortName = ShortNameOf(plan, category),
            TssPerWeek = plan.TssPerWeek,
            TimePerWeek = TimeSpan.FromHours(plan.HoursPerWeek),
            WorkoutsPerWeek = plan.RidesPerWeek
        };

        /// <summary>
        /// The plan's name without its category's: "Sweet Spot Base Low Volume" reads "Low Volume".
        /// </summary>
        internal static string ShortNameOf(Plan plan, PlanCategory category) =>
            category != null && plan.Name != null && plan.Name.StartsWith(category.Name + " ", StringComparison.Ordinal)
                ? plan.Name.Substring(category.Name.Length + 1)
                : plan.Name;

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
