using System.Threading.Tasks;

namespace ElneTia.Client.Desktop.Navigation
{
    /// <summary>
    /// Opens a plan from a category screen.
    /// </summary>
    public interface IPlanCategoryPlansNavigation
    {
        Task NavigateToPlanAsync(ViewModel from, int planId);
    }
}
