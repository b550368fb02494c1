/*
 * Declares an empty member-model service interface with its empty implementation, and the
 * app-update contract to check for updates and restart.
 */
using System.Threading.Tasks;
using ElneTia.Client.Desktop.Interfaces;
using ElneTia.Client.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    public interface IMemberModelService { }
    public class MemberModelService : IMemberModelService { }
    public interface IAppUpdateService
    {
        Task<bool> CheckForUpdates();
        void RestartApp();
    }
}
