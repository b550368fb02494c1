/*
 * Swaps the Plans region's screen, replacing the phases list with a phase's categories or with the
 * specialties list. Each screen is filled from IPlanService.GetCategories. The static Replace is
 * shared with the specialties navigation, so both swap screens the same way.
 */
using System.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Navigation
{
    /// <summary>
    /// Puts a phase's screen into the Plans region in place of the phases.
    /// </summary>
    public class PlanPhasesNavigation : IPlanPhasesNavigation
    {
        readonly IAccessor _accessor;

        public PlanPhasesNavigation(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public Task NavigateToPhaseAsync(ViewModel from, string phase)
        {
            // phase must be non-null and at least one character long, else the Substring calls
            // throw; for example, "B" gives "B Phase".
            var viewModel = _accessor.Get<PlanCategoryPlansViewModel>();
            // "BUILD" reads as "Build Phase".
            viewModel.Load(phase.Substring(0, 1) + phase.Substring(1).ToLowerInvariant() + " Phase", _accessor.Get<IPlanService>().GetCategories(phase));
            Replace(from, viewModel);
            return Task.CompletedTask;
        }

        public Task NavigateToSpecialtiesAsync(ViewModel from)
        {
            var viewModel = _accessor.Get<PlanSpecialtiesViewModel>();
            // Each specialty category becomes a row that takes its description from ForRidersWho.
            // ToArray fixes the rows as they are at this call.
            viewModel.Specialties = _accessor.Get<IPlanService>().GetCategories("SPECIALTY").Select(x => new PlanSpecialtyViewModel
            {
                Name = x.Name,
                Description = x.ForRidersWho,
                CategoryId = x.Id
            }).ToArray();
            Replace(from, viewModel);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Removes the current screen first and then shows the new one, so the Plans region holds
        /// the new screen where the old one was.
        /// </summary>
        internal static void Replace(IAccessor accessor, ViewModel from, ViewModel to)
        {
            var engine = accessor.Get<IPresentationEngine>();
            engine.Remove(RegionNames.Plans, from);
            engine.Show(RegionNames.Plans, to);
        }

        void Replace(ViewModel from, ViewModel to) => Replace(_accessor, from, to);
    }
}
