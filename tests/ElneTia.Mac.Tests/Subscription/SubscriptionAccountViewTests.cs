using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AppKit;
using CoreGraphics;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.Views;
using Xunit;

namespace ElneTia.Mac.Tests.Subscription
{
    /// <summary>
    /// The Account panel in the program's window for alex, signed in and paid (as the ride screen's tests
    /// leave the shell): the avatar fetched from the member's address shows in its header, the subscription
    /// link opens the subscription panel and its Close comes back. The panels load on pool threads whose
    /// view updates wait for the main loop, which this test's thread runs while it waits. The shell host is
    /// made once per run and the view tests before it renew parts of its container, so this class stays in
    /// the folders that come after them, as the shell's own tests do.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class SubscriptionAccountViewTests
    {
        private readonly ShellHost _host = ShellHost.Instance;

        [Fact]
        public void The_header_shows_the_avatar_and_the_subscription_panel_closes_back_to_the_account()
        {
            // The shell's server may have been restarted from its seed, so alex is made paid again.
            _host.Server.Billing.SetPaid("alex", true);
            if (_host.Get<IMemberService>().CurrentMember == null)
                _host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1").GetAwaiter().GetResult();
            var kept = Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "Avatars", "1001.png");
            if (File.Exists(kept))
                File.Delete(kept);

            _host.Main.View.NavMenu.ProfileButton.PerformClick(null);
            var profile = Assert.IsType<ProfileViewModel>(_host.Engine.ItemsInRegion(RegionNames.Modal).Single());
            var view = (ProfileView)_host.Modal.GetController(profile).View;
            ShellHost.Within(() => view.Header.Avatar.Image != null);
            Assert.Equal(new CGSize(60, 60), view.Header.Avatar.Image.Size);
            Assert.Equal(("Alex Rider", "alex", false), (view.Header.Name.StringValue, view.Header.Username.StringValue, view.Header.LogoutButton.Hidden));

            view.Inputs.AccountInformationButton.PerformClick(null);
            var subscription = Assert.IsType<SubscriptionViewModel>(_host.Engine.ItemsInRegion(RegionNames.Modal).Last());
            var panel = (SubscriptionView)_host.Modal.GetController(subscription).View;
            ShellHost.Within(() => subscription.State == SubscriptionViewModelState.Authorized && !panel.Footer.CancelSubscriptionButton.Hidden);

            panel.Footer.CloseButton.PerformClick(null);
            Assert.Same(profile, _host.Engine.ItemsInRegion(RegionNames.Modal).Single());
            Assert.False(view.Hidden);
        }
    }
}
