/*
 * Loads a plan's details and its category through the plan service into a PlanViewModel from the
 * accessor, then shows that view model in the Modal region, all before returning.
 */
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Navigation
{
    /// <summary>
    /// Opens a plan's panel in the modal region.
    /// </summary>
    public class PlanCategoryPlansNavigation : IPlanCategoryPlansNavigation
    {
        readonly IAccessor _accessor;

        public PlanCategoryPlansNavigation(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public Task NavigateToPlanAsync(ViewModel from, int planId)
        {
            var service = _accessor.Get<IPlanService>();
            var details = service.GetPlanDetails(planId);
            // An unknown plan id shows nothing, and the task still completes.
            if (details != null)
            {
                var viewModel = _accessor.Get<PlanViewModel>();
                // The category is looked up by the plan's CategoryId, so details.Plan must not be
                // null.
                viewModel.Load(details, service.GetCategory(details.Plan.CategoryId));
                _accessor.Get<IPresentationEngine>().Show(RegionNames.Modal, viewModel);
            }
            return Task.CompletedTask;
        }
    }
}
