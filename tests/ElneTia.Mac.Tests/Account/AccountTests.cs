/*
 * Four xUnit tests each start their own ApiServer host, mark alex paid, log in through the
 * IMemberService of a SignInHost and resolve ProfileViewModel from it. Two of them pass SignInHost
 * a fresh temp folder. After disposing the first host, they open a second one on that folder to
 * see what a later start shows, then delete the folder. Results are checked on the view model's
 * properties and commands, on the server's member store read under its Gate lock, and on the
 * host.Screens regions.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.Account
{
    /// <summary>
    /// The Account panel's view model over the program's member service, signed in as the paid alex
    /// against the API stand-in: save and cancel, the FTP and weight rule, sign-out and the subscription link.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class AccountTests
    {
        /// <summary>
        /// Cancel is tried first, then a second round of edits is saved. The second host never logs
        /// in, so the values it shows come from what the first host left in the folder.
        /// </summary>
        [Fact]
        public async Task Save_keeps_the_values_locally_and_on_the_server_and_cancel_restores_them()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            // The Guid in "N" form (32 hex digits, no hyphens) gives each run a folder of its own,
            // which the second host reuses.
            var folder = Path.Combine(Path.GetTempPath(), "elnetia-account-" + Guid.NewGuid().ToString("N"));
            using (var host = new SignInHost(server.ClientBaseUrl, folder))
            {
                await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
                var profile = host.Get<ProfileViewModel>();
                Assert.Equal(("Alex Rider", "alex", "250", "72.5", "kg", Gender.Men, "2096"),
                    (profile.Name, profile.Username, profile.Ftp, profile.Weight, profile.WeightUnits, profile.Gender, profile.WheelCircumference));
                Assert.True(profile.AllowLogout);

                profile.Ftp = "300";
                profile.Gender = Gender.Women;
                // Cancel rolls back to the loaded values: Ftp "300" returns to "250" and Women
                // returns to Men.
                await profile.Cancel.Execute();
                Assert.Equal(("250", Gender.Men), (profile.Ftp, profile.Gender));

                profile.Ftp = "265";
                // The last measuring system shows pounds: 72.5 kg reads as "159.8", about 72.5 ×
                // 2.2046 rounded to one decimal.
                profile.MeasuringSystem = profile.MeasuringSystems.Last();
                Assert.Equal(("159.8", "lbs"), (profile.Weight, profile.WeightUnits));
                profile.Weight = "165";
                profile.Gender = Gender.Women;
                profile.WheelCircumference = "2105";
                // Typed in pounds, 165 reaches the server as about 74.84 kg (165 ÷ 2.2046), with
                // IsMetric false.
                await profile.Save.Execute();
            }

            lock (server.Store.Gate)
            {
                var alex = server.Store.Members.Single(x => x.Username == "alex");
                // Gender.Women is stored as "Female", and the 2 in the next check compares the
                // weight to two decimals.
                Assert.Equal((265, false, "Female", 2105), (alex.Ftp, alex.IsMetric, alex.Gender, alex.WheelCircumferenceMm));
                Assert.Equal(74.84, alex.WeightKg, 2);
            }
            using (var again = new SignInHost(server.ClientBaseUrl, folder))
            {
                var profile = again.Get<ProfileViewModel>();
                // The weight still reads in pounds, so the measuring system was kept as well.
                Assert.Equal(("265", "165", "lbs", Gender.Women, "2105"),
                    (profile.Ftp, profile.Weight, profile.WeightUnits, profile.Gender, profile.WheelCircumference));
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task Ftp_and_weight_must_be_from_1_to_1000_for_save()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            using var host = new SignInHost(server.ClientBaseUrl);
            await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
            var profile = host.Get<ProfileViewModel>();

            // Empty, zero, over 1000 and non-numeric values must each flag the field and disable
            // Save. Each field is reset to a bound ("1000", "1") before the other is tried, so
            // only one field is bad at a time.
            foreach (var bad in new[] { "", "0", "1001", "abc" })
            {
                profile.Ftp = bad;
                Assert.True(profile.FtpError);
                // FirstAsync takes the command's current CanExecute value.
                Assert.False(await profile.Save.CanExecute.FirstAsync());
                profile.Ftp = "1000";
                Assert.False(profile.FtpError);

                profile.Weight = bad;
                Assert.True(profile.WeightError);
                Assert.False(await profile.Save.CanExecute.FirstAsync());
                profile.Weight = "1";
                Assert.False(profile.WeightError);
                // With both fields at their bounds Save is enabled, so 1 and 1000 both count as
                // allowed.
                Assert.True(await profile.Save.CanExecute.FirstAsync());
            }
        }

        [Fact]
        public async Task Logout_signs_out_shows_the_login_screen_and_the_next_start_does_too()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            var folder = Path.Combine(Path.GetTempPath(), "elnetia-account-" + Guid.NewGuid().ToString("N"));
            using (var host = new SignInHost(server.ClientBaseUrl, folder))
            {
                await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
                // The profile is put in the modal region so the test can see logging out close it.
                var profile = host.Screens.Add<ProfileViewModel>(RegionNames.Modal);

                await profile.LogOut.Execute();

                Assert.Null(host.Get<IMemberService>().CurrentMember);
                Assert.Null(host.Get<IAccountStore>().Account);
                Assert.Empty(host.Screens.ItemsInRegion(RegionNames.Modal));
                // After logging out, the shell's content region holds exactly one item, the login
                // screen.
                Assert.IsType<LoginViewModel>(host.Screens.ItemsInRegion(RegionNames.ShellContent).Single());
            }
            using (var again = new SignInHost(server.ClientBaseUrl, folder))
            {
                // The second start logs nobody in: the account store was emptied by LogOut, and
                // the watcher, initialised over the accessor, shows only the login screen.
                new MacCurrentMemberWatcher(again.Get<IAccessor>()).Initialize();
                Assert.IsType<LoginViewModel>(again.Screens.Shown.Single().Item);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task The_subscription_link_opens_the_subscription_panel()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            using var host = new SignInHost(server.ClientBaseUrl);
            await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
            var profile = host.Screens.Add<ProfileViewModel>(RegionNames.Modal);

            await profile.ViewSubscriptionCommand.Execute();

            // The subscription panel is checked as the last modal item, on top of the profile.
            Assert.IsType<SubscriptionViewModel>(host.Screens.ItemsInRegion(RegionNames.Modal).Last());
        }
    }
}
