using System;
using System.Threading.Tasks;

namespace ElneTia.Client.Desktop.Services
{
    public class ElectronMigrationService : IElectronMigrationService
    {
        public Task<string> GetElectronInstallerForMacAsync(string updaterUrl)
        {
            throw new NotImplementedException();
        }
    }
}
