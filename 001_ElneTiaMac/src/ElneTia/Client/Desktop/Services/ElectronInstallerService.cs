using System;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Finds and starts the installer of the app's successor when one was downloaded.
    /// </summary>
    public class ElectronInstallerService : IElectronInstallerService
    {
        public bool ValidateInstaller(out string reason)
        {
            throw new NotImplementedException();
        }

        public ElectronInstallerResult LaunchMacInstallerIfExists()
        {
            throw new NotImplementedException();
        }

        public void LaunchInstallerIfExists(string installerFullName)
        {
            throw new NotImplementedException();
        }
    }
}
