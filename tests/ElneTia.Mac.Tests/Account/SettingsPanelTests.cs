using System.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Records;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.Tests.SignIn;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using Xunit;

namespace ElneTia.Mac.Tests.Account
{
    /// <summary>
    /// The Settings panel through its controller in the modal region for alex, signed in on a server of its
    /// own: a click on each checkbox toggles it and Close saves them.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class SettingsPanelTests
    {
        [Fact]
        public async Task A_click_toggles_each_checkbox_and_close_saves_them()
        {
            // The panel follows the program's main window, which the shell host loads.
            _ = ShellHost.Instance;
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            using var host = new SignInHost(server.ClientBaseUrl);
            await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
            AppKit.NSApplication.Init();
            var regions = new RegionHost();
            var modal = new ModalRegion(500);
            regions.Registry.Register(RegionNames.Modal, modal);
            regions.Registry.Register<SettingsViewModel, SettingsViewController>(RegionNames.Modal);
            var settings = host.Get<SettingsViewModel>();
            host.Database.IoC.Register<IPresentationEngine>(regions.Engine);
            regions.Engine.Show(RegionNames.Modal, settings);
            var view = (SettingsView)modal.GetController(settings).View;
            var inputs = view.Inputs;

            // The workout-text sound box is enabled only while the instructional text is shown, so it goes first.
            foreach (var box in new[] { inputs.EnableWorkoutTextSoundCheckbox, inputs.InstructionalTextCheckbox, inputs.EnableSoundCheckbox, inputs.PedalToPlayCheckbox })
            {
                Assert.True(box.Checked);
                box.MouseDown(new AppKit.NSEvent());
                box.MouseUp(new AppKit.NSEvent());
                Assert.False(box.Checked);
            }
            Assert.Equal((false, false, false, false), (settings.IsWorkoutTextShown, settings.IsWorkoutTextSoundEnabled, settings.IsIntervalSoundEnabled, settings.IsCadenceTriggeringPermitted));

            view.Footer.CloseButton.PerformClick(null);
            bool Saved()
            {
                lock (server.Store.Gate)
                {
                    var saved = server.Store.Members.Single(x => x.Username == "alex").Settings;
                    return (saved.ShowWorkoutText, saved.WorkoutTextSounds, saved.IntervalSounds, saved.PedalToResume) == (false, false, false, false);
                }
            }
            await RecordHost.Until(Saved);
            Assert.Empty(regions.Engine.ItemsInRegion(RegionNames.Modal));
        }
    }
}
