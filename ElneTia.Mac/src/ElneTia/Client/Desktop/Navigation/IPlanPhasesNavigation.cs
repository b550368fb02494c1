using System.Threading.Tasks;

namespace ElneTia.Client.Desktop.Navigation
{
    /// <summary>
    /// Opens a phase from the phases screen.
    /// </summary>
    public interface IPlanPhasesNavigation
    {
        /// <summary>
        /// The categories of the BASE or BUILD phase with their plans.
        /// </summary>
        Task NavigateToPhaseAsync(ViewModel from, string phase);

        Task NavigateToSpecialtiesAsync(ViewModel from);
    }
}
