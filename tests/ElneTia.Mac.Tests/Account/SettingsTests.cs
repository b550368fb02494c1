/*
 * Checks that the Settings view model starts at its defaults, that Cancel rolls back edits that
 * were not saved, and that Save writes them to the member service, to the API server's store and
 * to the local folder. The test signs in on a host tied to a unique temporary folder. It edits and
 * cancels, then edits and saves. It then reads the server's copy under the store's gate and opens
 * a second host over the same folder to read the values back. The folder is removed only after
 * both hosts are disposed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Desktop;
using ElneTia.Interfaces;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.Account
{
    /// <summary>
    /// Job 4: the Settings panel's view model keeps its values through the member service, locally
    /// (where the sound service reads the volume from 0 to 1), on the server and after a restart;
    /// Cancel restores them; the version is the one the start forms.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class SettingsTests
    {
        [Fact]
        public async Task Settings_are_kept_locally_and_on_the_server_and_cancel_restores_them()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            // The path is unique for each run, and the second host reuses it, so what that host
            // reads can only come from this run's state.
            var folder = Path.Combine(Path.GetTempPath(), "elnetia-settings-" + Guid.NewGuid().ToString("N"));
            using (var host = new SignInHost(server.ClientBaseUrl, folder))
            {
                await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
                new MacCurrentMemberWatcher(host.Get<IAccessor>()).Initialize();
                var settings = host.Get<SettingsViewModel>();
                // Defaults in order: smoothing period 3, workout text shown, workout text sound,
                // cadence triggering, interval sound, and beep volume 80.
                Assert.Equal((3, true, true, true, true, 80), (settings.PowerSmoothingPeriod, settings.IsWorkoutTextShown,
                    settings.IsWorkoutTextSoundEnabled, settings.IsCadenceTriggeringPermitted, settings.IsIntervalSoundEnabled, settings.IntervalBeepVolume));
                Assert.Equal(host.Get<ISystemInfoProvider>().DisplayableVersion, settings.Version);
                Assert.Equal(AppVersion.BuildVersion, settings.Version);

                settings.PowerSmoothingPeriod = 10;
                settings.IntervalBeepVolume = 20;
                // Cancel drops both unsaved edits, so the period returns from 10 to 3 and the
                // volume from 20 to 80.
                await settings.Cancel.Execute();
                Assert.Equal((3, 80), (settings.PowerSmoothingPeriod, settings.IntervalBeepVolume));

                settings.PowerSmoothingPeriod = 5;
                settings.IsWorkoutTextShown = false;
                settings.IsCadenceTriggeringPermitted = false;
                settings.IntervalBeepVolume = 40;
                await settings.Save.Execute();
                // The view model's volume of 40 is held on the member as 0.4, on the 0 to 1 scale,
                // compared to three decimal places.
                Assert.Equal(0.4, host.Get<IMemberService>().CurrentMember.IntervalBeepVolume, 3);
            }

            // The server's store is read while holding its Gate lock.
            lock (server.Store.Gate)
            {
                var saved = server.Store.Members.Single(x => x.Username == "alex").Settings;
                // The server names the fields differently; the two sound flags were never changed,
                // so they stay true.
                Assert.Equal((5, false, true, false, true, 40), (saved.PowerSmoothingSeconds, saved.ShowWorkoutText,
                    saved.WorkoutTextSounds, saved.PedalToResume, saved.IntervalSounds, saved.SoundVolume));
            }
            // The second host does not log in. The values it shows come back through the same
            // folder after the first host was disposed.
            using (var again = new SignInHost(server.ClientBaseUrl, folder))
            {
                var settings = again.Get<SettingsViewModel>();
                Assert.Equal((5, false, false, 40), (settings.PowerSmoothingPeriod, settings.IsWorkoutTextShown,
                    settings.IsCadenceTriggeringPermitted, settings.IntervalBeepVolume));
            }
            // Deleted last, because both hosts used this folder.
            Directory.Delete(folder, true);
        }
    }
}
