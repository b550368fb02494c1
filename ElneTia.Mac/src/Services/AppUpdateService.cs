/*
 * Starts the Sparkle updater's automatic background check and download, then asks the migration
 * service for a Mac installer, using the feed URL from the bundle's Info.plist. The installer name
 * is kept so RestartApp can launch it later, which means CheckForUpdates has to run first.
 * MockAppUpdateService reports an update after two seconds and restarts nothing.
 */
using System;
using System.Threading.Tasks;

using Foundation;

using ElneTia.Client.Desktop.Services;
using ElneTia.Interfaces;
using ElneTia.Sparkle;

namespace ElneTia.Mac.Services
{
    public class AppUpdateService : IAppUpdateService
    {
        private const bool AppUpdateServiceEnabled = true;

        public AppUpdateService(IElectronInstallerService electronInstallerService, IElectronMigrationService electronMigrationService)
        {
            _electronInstallerService = electronInstallerService;
            _electronMigrationService = electronMigrationService;
        }

        public async Task<bool> CheckForUpdates()
        {
            try
            {
                // Both automatic flags are set before the background check starts, so that check
                // can also download what it finds.
                var updater = SUUpdater.SharedUpdater;
                updater.AutomaticallyChecksForUpdates = true;
                updater.AutomaticallyDownloadsUpdates = true;
                updater.CheckForUpdatesInBackground();

                // If SUFeedURL is missing, ToString is called on null and throws, and the catch
                // below turns that into false.
                var updaterUrl = NSBundle.MainBundle.ObjectForInfoDictionary("SUFeedURL").ToString();
                _installerFullName = await _electronMigrationService.GetElectronInstallerForMacAsync(updaterUrl);
                // True only when a name that is not blank came back.
                return !String.IsNullOrWhiteSpace(_installerFullName);
            }
            catch
            {
                // Any failure here is reported to the caller as "no update", whether it comes from
                // the updater, the plist lookup or the service call.
                return false;
            }
        }

        public void RestartApp()
        {
            // Uses the name stored by the last CheckForUpdates. It is still null if that method
            // never ran or returned early.
            _electronInstallerService.LaunchInstallerIfExists(_installerFullName);
        }

        private IElectronInstallerService _electronInstallerService;
        private IElectronMigrationService _electronMigrationService;
        private string _installerFullName;
    }

    public class MockAppUpdateService : IAppUpdateService
    {
        public async Task<bool> CheckForUpdates()
        {
            await Task.Delay(2_000);
            return true;
        }

        public void RestartApp()
        {
            // No-op
        }
    }
}
