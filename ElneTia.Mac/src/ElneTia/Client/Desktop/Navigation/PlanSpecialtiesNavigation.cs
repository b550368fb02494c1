/*
 * Looks up one category by id and shows it, titled with its name, in the Plans region in place of
 * the current screen, using the shared replace step from the phases navigation.
 */
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.Navigation
{
    /// <summary>
    /// Puts a specialty's category screen into the Plans region in place of the specialties.
    /// </summary>
    public class PlanSpecialtiesNavigation : IPlanSpecialtiesNavigation
    {
        readonly IAccessor _accessor;

        public PlanSpecialtiesNavigation(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public Task NavigateToSpecialtyAsync(ViewModel from, int categoryId)
        {
            var category = _accessor.Get<IPlanService>().GetCategory(categoryId);
            // An unknown category id leaves the current screen in place, and the task still
            // completes.
            if (category != null)
            {
                var viewModel = _accessor.Get<PlanCategoryPlansViewModel>();
                // The screen gets a single category, whose name is also its title.
                viewModel.Load(category.Name, new[] { category });
                PlanPhasesNavigation.Replace(_accessor, from, viewModel);
            }
            return Task.CompletedTask;
        }
    }
}
