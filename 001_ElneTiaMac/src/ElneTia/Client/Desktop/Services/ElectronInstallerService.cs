using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Finds and starts the installer of the app's successor when one was downloaded into the
    /// "Installer" folder of the application data folder. Starting it ends this app.
    /// </summary>
    public class ElectronInstallerService : IElectronInstallerService
    {
        private static string InstallerFolder => Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "Installer");

        public bool ValidateInstaller(out string reason)
        {
            if (FindInstaller() == null)
            {
                reason = $"No installer in \"{InstallerFolder}\"";
                return false;
            }

            reason = null;
            return true;
        }

        public ElectronInstallerResult LaunchMacInstallerIfExists()
        {
            var installer = FindInstaller();
            if (installer != null)
            {
                LaunchInstallerIfExists(installer);
            }

            return new ElectronInstallerResult { InstallerFullName = installer };
        }

        public void LaunchInstallerIfExists(string installerFullName)
        {
            if (!File.Exists(installerFullName))
            {
                return;
            }

            Process.Start(new ProcessStartInfo(installerFullName) { UseShellExecute = true });
            Environment.Exit(0);
        }

        private static string FindInstaller()
        {
            return Directory.Exists(InstallerFolder)
                ? Directory.GetFiles(InstallerFolder, "*.pkg").OrderBy(x => x).LastOrDefault()
                : null;
        }
    }
}
