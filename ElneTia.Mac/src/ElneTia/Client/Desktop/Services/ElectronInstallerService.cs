using System;
using System.IO;
using System.Linq;
using AppKit;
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
        internal static string InstallerFolder => Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "Installer");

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

            // macOS Installer takes the package from here and installs it; this app ends.
            NSWorkspace.SharedWorkspace.OpenFile(installerFullName);
            TrackingLastFileLogger.Log($"Action: InstallerOpened, InstallerFullName: {installerFullName}", nameof(ElectronInstallerService));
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
