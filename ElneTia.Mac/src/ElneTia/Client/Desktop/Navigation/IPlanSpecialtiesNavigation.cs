using System.Threading.Tasks;

namespace ElneTia.Client.Desktop.Navigation
{
    /// <summary>
    /// Opens a specialty from the specialties screen.
    /// </summary>
    public interface IPlanSpecialtiesNavigation
    {
        Task NavigateToSpecialtyAsync(ViewModel from, int categoryId);
    }
}
