/*
 * Contract for fetching the successor installer that an update feed names.
 */
using System.Threading.Tasks;

namespace ElneTia.Client.Desktop.Services
{
    public interface IElectronMigrationService
    {
        Task<string> GetElectronInstallerForMacAsync(string updaterUrl);
    }
}
