/*
 * Checks the FTP recommendation after a ride against an in-process API server. Host builds a
 * client whose IoC registers the recommendation service, the ramp-test calculator and a
 * ShellViewModel that presents both card models, so each offer lands as a card in the
 * RideNotification region. Ride and Ramp build power samples at one per second, and
 * PresentAfterRide judges them and reports whether it showed a card. The tests then act on the
 * card's commands and read the FTP back from the local member and from the server store.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.Services;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Desktop.ViewModels.Notifications;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Client.Views;
using ElneTia.Mac.Services;
using ElneTia.Mac.Tests.SignIn;
using Xunit;

namespace ElneTia.Mac.Tests.RideEdges
{
    /// <summary>
    /// Jobs 1-3: the FTP after a ramp test or another ride, through the recommendation service, the shell's
    /// presenters and the cards' view models, signed in as the paid alex (FTP 250) against the API stand-in.
    /// </summary>
    [Collection(nameof(SignInTests))]
    public class FtpTests
    {
        private static SignInHost Host(ApiServer.RunningApiServer server, string folder = null)
        {
            var host = new SignInHost(server.ClientBaseUrl, folder);
            var c = host.Database.IoC;
            c.Register<IFtpRecommendationService, DesktopFtpRecommendationService>().AsSingleton();
            c.Register<IFtpTestResultCalculator, FtpTestResultCalculator>().AsSingleton();
            c.Register<INetworkConnectivityService, NetworkConnectivityService>().AsSingleton();
            c.Register<IAppUpdateService, MockAppUpdateService>().AsSingleton();
            c.Register<ShellViewModel>().AsSingleton();
            // Both card models are presented by the one singleton shell, which puts them in the
            // ride notification region that Cards reads.
            c.Register<IPresentModel<FtpRecommendationModel>>((x, p) => x.Resolve<ShellViewModel>());
            c.Register<IPresentModel<FtpIsInvalidModel>>((x, p) => x.Resolve<ShellViewModel>());
            return host;
        }

        /// <summary>
        /// One power sample a second: each step's watts held for its seconds.
        /// </summary>
        private static int[] Ride(params (int Watts, int Seconds)[] steps) =>
            steps.SelectMany(s => Enumerable.Repeat(s.Watts, s.Seconds)).ToArray();

        /// <summary>
        /// A ramp from 100 W, 20 W more each minute, ridden for the given minutes, then stopped.
        /// </summary>
        private static int[] Ramp(int minutes) =>
            Ride(Enumerable.Range(0, minutes).Select(m => (100 + 20 * m, 60)).Append((0, 30)).ToArray());

        private static object[] Cards(SignInHost host) => host.Screens.ItemsInRegion(RegionNames.RideNotification);

        private static int ServerFtp(ApiServer.RunningApiServer server)
        {
            // The store is read under its Gate lock so the read does not race the request handler
            // writing it.
            lock (server.Store.Gate)
                return server.Store.Members.Single(x => x.Username == "alex").Ftp;
        }

        [Fact]
        public async Task A_ramp_test_offers_three_quarters_of_its_best_minute_and_accept_saves_it_locally_and_on_the_server()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            var folder = Path.Combine(Path.GetTempPath(), "elnetia-ftp-" + Guid.NewGuid().ToString("N"));
            using (var host = Host(server, folder))
            {
                await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");

                // Ramp(15) ends on a minute at 100 + 20 × 14 = 380 W, its best minute; three
                // quarters of that is the 285 the card offers, and the callback passed here is a
                // no-op discard.
                Assert.True(host.Get<IFtpRecommendationService>().PresentAfterRide(Ramp(15), true, () => { }));

                var card = Assert.IsType<FtpRecommendationViewModel>(Cards(host).Single());
                Assert.Equal((250, "285", true), (card.CurrentFtp, card.NewFtp, card.ShowDiscardButton));
                // Zero, 1001, empty and non-numeric values each set the error flag and disable
                // SaveFtp.
                foreach (var bad in new[] { "0", "1001", "", "fast" })
                {
                    card.NewFtp = bad;
                    Assert.True(card.FtpError);
                    Assert.False(await card.SaveFtp.CanExecute.FirstAsync());
                }
                card.NewFtp = "290";
                await card.SaveFtp.Execute();
            }

            // The saved value reached the server, and a new client opened on the same folder reads
            // 290 for the member.
            Assert.Equal(290, ServerFtp(server));
            using (var again = new SignInHost(server.ClientBaseUrl, folder))
                Assert.Equal(290, again.Get<IMemberService>().CurrentMember.Ftp);
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task After_another_ride_a_higher_twenty_minutes_offers_a_new_ftp_and_ignore_keeps_the_old()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            using var host = Host(server);
            await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
            var service = host.Get<IFtpRecommendationService>();

            // Twenty-five minutes at 260 W, and 1199 seconds at 400 W, each give no card.
            Assert.False(service.PresentAfterRide(Ride((150, 600), (260, 1500)), false, null));
            Assert.False(service.PresentAfterRide(Ride((400, 1199)), false, null));
            Assert.Empty(Cards(host));

            // Twenty minutes at 300 W gives the offered 285, which is 95% of that power; outside a
            // ramp test there is no Discard button.
            Assert.True(service.PresentAfterRide(Ride((150, 600), (300, 1200), (120, 300)), false, null));
            var card = Assert.IsType<FtpRecommendationViewModel>(Cards(host).Single());
            Assert.Equal((250, "285", false), (card.CurrentFtp, card.NewFtp, card.ShowDiscardButton));
            // Ignore leaves the FTP at 250 both locally and on the server.
            await card.Ignore.Execute();

            Assert.Equal(250, host.Get<IMemberService>().CurrentMember.Ftp);
            Assert.Equal(250, ServerFtp(server));
        }

        [Fact]
        public async Task A_ramp_test_without_power_or_under_a_minute_shows_the_invalid_card_whose_discard_drops_the_ride()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            using var host = Host(server);
            await host.Get<IMemberService>().LoginAsync("alex", "pedal-hard-1");
            var discarded = 0;

            // No power, 59 seconds and an empty ride each raise an invalid card, so three cards
            // stack up.
            foreach (var ride in new[] { Ride((0, 900)), Ride((300, 59)), Ride() })
                Assert.True(host.Get<IFtpRecommendationService>().PresentAfterRide(ride, true, () => discarded++));

            var cards = Cards(host).Cast<FtpIsInvalidViewModel>().ToArray();
            Assert.Equal(3, cards.Length);
            // Cancel closes without dropping the ride, while Discard calls the callback once.
            await cards[0].Cancel.Execute();
            Assert.Equal(0, discarded);
            await cards[1].Discard.Execute();
            Assert.Equal(1, discarded);
        }
    }
}
