using ElneTia.Client.Desktop.Models;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The bar over a plan.
    /// </summary>
    public class PlanPhaseHeaderViewModel : ItemViewModel<PlanPhaseHeaderModel>
    {
    }
}
