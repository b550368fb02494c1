/*
 * Fills one plan's page from a plan details query result and the plan's category. Load copies the
 * plan's fields and derives the short name by stripping the category name. It builds the phase
 * header from the category's phase and turns each plan week into a week view model holding that
 * week's workouts. AddToCalendarCommand reads Id when it runs, so it opens whichever plan Load set
 * last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Queries;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One plan's page: its names, weekly load, phase, description and weeks.
    /// </summary>
    public class PlanViewModel : ViewModel
    {
        int _id;
        string _abbreviatedName;
        string _shortName;
        int _duration;
        double _tssPerWeek;
        TimeSpan _timePerWeek;
        double _workoutsPerWeek;
        string _description;
        /// <summary>
        /// Null until Load runs, unlike the empty defaults on the category screens.
        /// </summary>
        IEnumerable<PlanWeekViewModel> _weeks;

        public PlanViewModel(IAccessor accessor, IPlanNavigation navigation) : base(accessor)
        {
            // Kept only as a property for the page's bindings; this class itself calls nothing on
            // it.
            Navigation = navigation;
            // The plan is added to the calendar on its page online.
            AddToCalendarCommand = ReactiveCommand.Create(() => Accessor.Get<IUrlService>().OpenPlan(Id));
        }

        /// <summary>
        /// Shows a plan of the given category with its weeks, each with its days' workouts.
        /// </summary>
        public void Load(GetPlanDetailsQueryResult details, PlanCategory category)
        {
            var plan = details.Plan;
            Id = plan.Id;
            // Falls back to the plan's full name when there is no category, or when the category's
            // name is null.
            AbbreviatedName = category?.Name ?? plan.Name;
            // Without a category this is the full plan name; with category "Base" and plan "Base
            // Mid Volume" it is "Mid Volume".
            ShortName = PlanSummaryViewModel.ShortNameOf(plan, category);
            Duration = plan.Weeks;
            TssPerWeek = plan.TssPerWeek;
            // HoursPerWeek is a number of hours, so 7.5 becomes 7 h 30 min.
            TimePerWeek = TimeSpan.FromHours(plan.HoursPerWeek);
            WorkoutsPerWeek = plan.RidesPerWeek;
            Description = plan.Description;
            // The header's model is replaced rather than edited on each Load. The phase
            // comparisons are exact and case-sensitive, so "Base" sets no flag. Without a
            // category, every field is null or false.
            PlanPhaseHeaderViewModel.Model = new PlanPhaseHeaderModel
            {
                PhaseDisplayNameUpper = category?.Phase,
                RiderTypeDisplayNameUpper = category?.Name?.ToUpperInvariant(),
                IsBase = category?.Phase == "BASE",
                IsBuild = category?.Phase == "BUILD",
                IsSpecialty = category?.Phase == "SPECIALTY"
            };
            // Each week gets the workouts whose plan week equals its own week number, so the whole
            // workout list is scanned once per week. A week with no match gets an empty list, and
            // every week carries the plan's description.
            Weeks = details.Weeks.Select(x => new PlanWeekViewModel
            {
                SortOrder = x.Week,
                Model = new PlanWeekModel
                {
                    Duration = TimeSpan.FromHours(x.Hours),
                    Description = plan.Description,
                    Tips = x.Tips,
                    Workouts = details.Workouts.Where(w => w.PlanWorkout.Week == x.Week).ToList()
                }
            }).ToArray();
        }

        public int Id
        {
            get { return _id; }
            set { this.RaiseAndSetIfChanged(ref _id, value); }
        }

        public IPlanNavigation Navigation { get; }

        /// <summary>
        /// Created once with the page and kept; Load only swaps its Model.
        /// </summary>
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
