/*
 * Checks SubscriptionViewModel and its change view model against the in-process API server,
 * without any views. Each test starts a server and sets billing as needed, then makes a host
 * signed in by credentials through SignedIn and waits with Loaded until State leaves Loading. The
 * tests cover the unpaid states, the paid plan's values, a change from monthly to annual, and a
 * cancel that is then undone before the panel returns to the profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Tests.SignIn;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.Subscription
{
    /// <summary>
    /// The subscription panel's view models over the billing stand-in, signed in with the member's own
    /// credentials; the paid state and the card come only from the test's calls to server.Billing.
    /// </summary>
    public class SubscriptionTests
    {
        [Fact]
        public async Task An_unpaid_member_sees_loading_then_the_inactive_state()
        {
            using var server = ApiServer.ApiHost.Start();
            using var host = SignedIn(server);

            var vm = await Loaded(host.Get<SubscriptionViewModel>());
            var shown = new List<(SubscriptionViewModelState, string)>();
            // WhenAnyValue emits the current State first, so the list begins with the state after
            // the first load. Each later change records LoadingText as it stands at that moment.
            using (vm.WhenAnyValue(x => x.State).Subscribe(x => shown.Add((x, vm.LoadingText))))
            {
                vm.Refresh();
                await Loaded(vm);
            }

            // "Loading subscription..." shows only while State is Loading; before and after,
            // LoadingText is empty.
            Assert.Equal(new[] { (SubscriptionViewModelState.Unauthorized, ""), (SubscriptionViewModelState.Loading, "Loading subscription..."), (SubscriptionViewModelState.Unauthorized, "") }, shown);
            Assert.Equal(string.Empty, vm.LoadingText);
            Assert.Null(vm.PriceFormattedBald);
            Assert.Null(vm.PaymentMethodSummary);
            Assert.False(vm.IsInRefundPeriod);
        }

        [Fact]
        public async Task A_paid_member_sees_the_active_plan_next_payment_and_card()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true, "annual");
            // The month is given as 8 and is expected as "08/2030", padded to two digits.
            server.Billing.SetPaymentMethod("alex", "Visa", "4242", 8, 2030);
            using var host = SignedIn(server);

            var vm = await Loaded(host.Get<SubscriptionViewModel>());

            Assert.Equal(SubscriptionViewModelState.Authorized, vm.State);
            // Formatted with the invariant culture, so the expected string does not depend on the
            // machine's locale.
            Assert.Equal(DateTime.Today.AddYears(1).ToString("MMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture), vm.NextBillingDateFormatted);
            Assert.Equal("189", vm.PriceFormattedBald);
            Assert.Equal("yr", vm.BillingPeriodicityAbbreviation);
            Assert.Equal("Annual", vm.BillingPeriodicityAdjective);
            Assert.Equal("Visa", vm.PaymentInstitution);
            Assert.Equal("Visa ending in 4242, expires 08/2030", vm.PaymentMethodSummary);
            // Paid with no start date, the member is in the refund period; the change test starts
            // 40 days back and is not.
            Assert.True(vm.IsInRefundPeriod);
        }

        [Fact]
        public async Task A_paid_member_changes_from_monthly_to_annual()
        {
            using var server = ApiServer.ApiHost.Start();
            // A start 40 days ago puts the member outside the refund period, which the assertion
            // below relies on.
            server.Billing.SetPaid("alex", true, "monthly", DateTime.Today.AddDays(-40));
            using var host = SignedIn(server);
            var vm = await Loaded(host.Get<SubscriptionViewModel>());
            var change = vm.ChangeViewModel;
            Assert.False(vm.IsInRefundPeriod);

            // Drilling in switches State to Changing, with Option set to the plan the member has
            // now.
            await vm.DrillInCommand.Execute();
            Assert.Equal(SubscriptionViewModelState.Changing, vm.State);
            Assert.Equal("Monthly", change.Current);
            Assert.Same(change.MonthlyOption, change.Option);
            Assert.Equal(("189", "year", "annually"), (change.AnnualOption.PriceFormattedBald, change.AnnualOption.PeriodicityNoun, change.AnnualOption.PeriodicityAdverb));
            Assert.Equal(("19.99", "month", "monthly"), (change.MonthlyOption.PriceFormattedBald, change.MonthlyOption.PeriodicityNoun, change.MonthlyOption.PeriodicityAdverb));
            // The figures agree: twelve monthly payments of 19.99 come to 239.88, and 189 is about
            // 21% less.
            Assert.Equal("Save 21% compared to monthly", change.AnnualOption.BenefitMessage);

            // Watched before Save, so the reload answering on a pool thread cannot pass unseen.
            var saved = vm.WhenAnyValue(x => x.State, x => x.BillingPeriodicityAdjective)
                .Where(x => x.Item1 == SubscriptionViewModelState.Authorized && x.Item2 == "Annual")
                .FirstAsync().Timeout(TimeSpan.FromSeconds(30)).ToTask();
            // Option is set before Save, so the saved plan is annual.
            change.Option = change.AnnualOption;
            await change.SaveCommand.Execute();
            await saved;

            Assert.Equal("189", vm.PriceFormattedBald);
            Assert.Equal("Annual", change.Current);
            // Reading the subscription from the server confirms the change took effect there, not
            // only in the view model.
            Assert.Equal("annual", (await host.Get<Client.Api.Subscription>().GetAsync()).Plan);
        }

        [Fact]
        public async Task A_paid_member_cancels_and_keeps_the_subscription()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true, "monthly");
            using var host = SignedIn(server);
            var vm = await Loaded(host.Get<SubscriptionViewModel>());
            // Kept so the test can show that canceling leaves the paid-through date unchanged.
            var paidThrough = vm.NextBillingDateFormatted;

            await vm.CancelCommand.Execute();
            Assert.Equal(SubscriptionViewModelState.Canceling, vm.State);
            Assert.Equal(paidThrough, vm.NextBillingDateFormatted);
            // Canceling sets the server status to "canceling"; Continue below sets it back to
            // "active".
            Assert.Equal("canceling", (await host.Get<Client.Api.Subscription>().GetAsync()).Status);

            await vm.ContinueCommand.Execute();
            Assert.Equal(SubscriptionViewModelState.Authorized, vm.State);
            Assert.Equal("active", (await host.Get<Client.Api.Subscription>().GetAsync()).Status);

            // A profile item is put in the modal region under the subscription panel, so returning
            // can be checked. The modal region must then hold only that profile.
            var profile = host.Screens.Add<ProfileViewModel>(RegionNames.Modal);
            host.Screens.Show(RegionNames.Modal, vm);
            await vm.ReturnToProfileAsync();
            Assert.Same(profile, host.Screens.ItemsInRegion(RegionNames.Modal).Single());
        }

        /// <summary>
        /// Sets the credentials directly, without a login, and makes no one paid; tests that need a
        /// paid member set billing before calling this.
        /// </summary>
        private static SignInHost SignedIn(ApiServer.RunningApiServer server)
        {
            var host = new SignInHost(server.ClientBaseUrl);
            host.Get<ApiClientContext>().SetCredentials("alex", "pedal-hard-1");
            return host;
        }

        /// <summary>
        /// Polls: the answer lands on a pool thread, and may land while a watch on State is being set up.
        /// </summary>
        private static async Task<SubscriptionViewModel> Loaded(SubscriptionViewModel vm)
        {
            // Polls up to 300 times at 50 ms, about 15 seconds; the assertion fails if the view
            // model is still loading after that.
            for (var i = 0; i < 300 && vm.State == SubscriptionViewModelState.Loading; i++)
                await Task.Delay(50);
            Assert.NotEqual(SubscriptionViewModelState.Loading, vm.State);
            return vm;
        }
    }
}
