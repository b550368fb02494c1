/*
 * Builds a plan category screen from domain categories. Load fetches the plans of all given
 * categories in one service call. For each category it then splits that category's own plans into
 * progressions, grouped by a parsed volume, and plans whose volume does not parse. Load replaces
 * the resulting per-category view models as a whole through Categories. Picking a plan runs
 * NavigateToPlanView, which hands this screen and the plan id to the navigation given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Desktop.Navigation;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Queries;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One plan category's screen: its sub-categories with their plans.
    /// </summary>
    public class PlanCategoryPlansViewModel : ViewModel
    {
        string _name;
        string _description;
        PlanCategorySpecialty _specialty;
        /// <summary>
        /// Starts as an empty array so the view can bind before Load runs.
        /// </summary>
        IEnumerable<PlanCategoryViewModel> _categories = new PlanCategoryViewModel[0];

        public PlanCategoryPlansViewModel(IAccessor accessor, IPlanCategoryPlansNavigation navigation) : base(accessor)
        {
            // Passes this view model as the origin along with the id; the command completes when
            // the returned task does.
            NavigateToPlanView = ReactiveCommand.CreateFromTask<int>(planId => navigation.NavigateToPlanAsync(this, planId));
        }

        /// <summary>
        /// Shows the given categories, each with its plans grouped by volume from low to high.
        /// </summary>
        public void Load(string name, PlanCategory[] categories)
        {
            // One call covers all categories; each category then filters its own plans out of this
            // result by CategoryId.
            var plans = Accessor.Get<IPlanService>().GetPlans(categories);
            Name = name;
            Categories = categories.Select(category =>
            {
                // Sorting by id gives a stable order inside each volume group and in the
                // non-progression list.
                var own = plans.Where(x => x.CategoryId == category.Id).OrderBy(x => x.Id).ToArray();
                // Duration is the most weeks among the category's plans, and 0 when it has none,
                // because DefaultIfEmpty gives Max a single 0. An Anaerobic value of 3 sets both
                // HighPowerZone and BurstPowerZone to 6. Volume groups are ordered by the enum's
                // underlying value.
                return new PlanCategoryViewModel
                {
                    Name = category.Name,
                    ForRidersWho = category.ForRidersWho,
                    Description = category.Description,
                    Duration = own.Select(x => x.Weeks).DefaultIfEmpty().Max(),
                    // The attribute bars run 0 to 5, the graph's zones 0 to 10; the anaerobic bar
                    // feeds both short-power zones.
                    EnduranceZone = category.Endurance * 2,
                    SustainedPowerZone = category.Tempo * 2,
                    ThresholdZone = category.Threshold * 2,
                    V02MaxZone = category.Vo2Max * 2,
                    HighPowerZone = category.Anaerobic * 2,
                    BurstPowerZone = category.Anaerobic * 2,
                    Progressions = own.Where(x => VolumeOf(x) != null)
                        .GroupBy(x => VolumeOf(x).Value)
                        .OrderBy(x => x.Key)
                        .Select(x => new PlanProgressionViewModel
                        {
                            Projection = new PlanProgressionProjection { ProgressionVolume = x.Key },
                            Plans = x.Select(p => PlanSummaryViewModel.From(p, category)).ToArray()
                        }).ToArray(),
                    NonProgressionPlans = own.Where(x => VolumeOf(x) == null).Select(x => PlanSummaryViewModel.From(x, category)).ToArray()
                };
            }).ToArray();
        }

        /// <summary>
        /// Matches the plan's Volume text against the enum member names, ignoring case. A null,
        /// empty or unmatched text gives null, and that sends the plan to NonProgressionPlans
        /// instead of a progression.
        /// </summary>
        static VolumeIconVolume? VolumeOf(Plan plan) =>
            Enum.TryParse(plan.Volume, true, out VolumeIconVolume volume) ? volume : (VolumeIconVolume?) null;

        public string Name
        {
            get { return _name; }
            set { this.RaiseAndSetIfChanged(ref _name, value); }
        }

        public string Description
        {
            get { return _description; }
            set { this.RaiseAndSetIfChanged(ref _description, value); }
        }

        public PlanCategorySpecialty Specialty
        {
            get { return _specialty; }
            set { this.RaiseAndSetIfChanged(ref _specialty, value); }
        }

        /// <summary>
        /// Load swaps in a new array rather than editing this one, so listeners see one change per
        /// load.
        /// </summary>
        public IEnumerable<PlanCategoryViewModel> Categories
        {
            get { return _categories; }
            set { this.RaiseAndSetIfChanged(ref _categories, value); }
        }

        /// <summary>
        /// Takes the id of the plan to show.
        /// </summary>
        public ReactiveCommand<int, Unit> NavigateToPlanView { get; }
    }
}
