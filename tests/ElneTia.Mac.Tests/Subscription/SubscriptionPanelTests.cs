/*
 * Shows the subscription panel through its controller in a modal region and checks what it draws,
 * for a monthly member with a card and an annual member without one. For each member the test
 * makes a host signed in by credentials, shows the view model and waits until it is Authorized
 * with the expected price. It then collects text with Drawn, switches to the other plan and saves.
 * The constructor swaps RxApp's main-thread scheduler for one that runs the run loop while the
 * test waits, and Dispose puts back the current-thread scheduler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.Shell;
using ElneTia.Mac.Tests.SignIn;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using ReactiveUI;
using Xunit;

namespace ElneTia.Mac.Tests.Subscription
{
    /// <summary>
    /// The subscription panel through its controller for alex (monthly, with a card) and sam (annual): the
    /// active state as drawn, then a change to the other plan saved, with the main loop run while the
    /// panel reloads.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class SubscriptionPanelTests : IDisposable
    {
        // The program's main thread, run by the test while it waits.
        public SubscriptionPanelTests() => RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new NSRunloopScheduler());

        /// <summary>
        /// Resets to CurrentThreadScheduler, whatever the scheduler was before construction.
        /// </summary>
        public void Dispose() => RxApp.MainThreadScheduler = System.Reactive.Concurrency.CurrentThreadScheduler.Instance;

        /// <summary>
        /// Walks the view tree depth first, collecting the text recorded while each visible view
        /// draws and the non-empty value of any text field. A hidden view yields nothing, and
        /// neither do its subviews.
        /// </summary>
        private static List<string> Drawn(NSView view)
        {
            var drawn = new List<string>();
            if (view.Hidden)
                return drawn;
            DrawingRecorder.Begin();
            view.DrawRect(view.Bounds);
            drawn.AddRange(DrawingRecorder.End());
            drawn.AddRange((view as NSTextField)?.StringValue is string text && text != "" ? new[] { text } : new string[0]);
            foreach (var subview in view.Subviews)
                drawn.AddRange(Drawn(subview));
            return drawn;
        }

        [Fact]
        public void Alex_and_sam_see_their_active_plan_and_change_it()
        {
            // One server serves both members, so the billing for both is set before the loop.
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true);
            server.Billing.SetPaymentMethod("alex", "Visa", "4242", 12, 2029);
            server.Billing.SetPaid("sam", true, "annual");
            // Each tuple holds the credentials, the current plan's name and price, the plan to
            // switch to, and the expected card summary. A null summary, for the member without a
            // card, is compared as an empty string.
            foreach (var (username, password, plan, price, other, card) in new[]
            {
                ("alex", "pedal-hard-1", "Monthly", "19.99", "Annual", "Visa ending in 4242, expires 12/2029"),
                ("sam", "spin-easy-2", "Annual", "189", "Monthly", null)
            })
            {
                NSApplication.Init();
                // A new host is made for each member and disposed at the end of that pass.
                using var host = new SignInHost(server.ClientBaseUrl);
                host.Get<ApiClientContext>().SetCredentials(username, password);
                var vm = host.Get<SubscriptionViewModel>();
                var regions = new RegionHost();
                var modal = new ModalRegion(500);
                regions.Registry.Register(RegionNames.Modal, modal);
                regions.Registry.Register<SubscriptionViewModel, SubscriptionViewController>(RegionNames.Modal, false, false);
                regions.Engine.Show(RegionNames.Modal, vm);
                var view = (SubscriptionView)modal.GetController(vm).View;
                // Waits until the loaded price has reached the summary tile, so the drawing below
                // shows loaded data.
                ShellHost.Within(() => vm.State == SubscriptionViewModelState.Authorized && view.Content.SummaryTile.PriceFormattedBald == price);

                var drawn = Drawn(view);
                Assert.Contains(plan + " Plan", drawn);
                Assert.Contains("ACTIVE", drawn);
                Assert.Contains("on " + vm.NextBillingDateFormatted, drawn);
                Assert.Contains(plan + " Subscription", view.Content.AccountView.DrillInButton.Title);
                Assert.Equal(card ?? "", view.Content.AccountView.PaymentView.MethodView.Summary.StringValue);
                Assert.True(view.Content.AccountView.PaymentView.IsRefundViewVisible);

                view.Content.AccountView.DrillInButton.PerformClick(null);
                var change = view.ChangeView.Content;
                (other == "Annual" ? change.AnnualButton : change.MonthlyButton).PerformClick(null);
                view.ChangeView.Footer.SaveButton.PerformClick(null);
                // The save reloads the subscription, so the test waits until the new plan's
                // adjective reaches the tile.
                ShellHost.Within(() => vm.State == SubscriptionViewModelState.Authorized && view.Content.SummaryTile.BillingPeriodicityAdjective == other);
                Assert.Contains(other + " Plan", Drawn(view));
                // The server confirms the saved plan in lower case.
                Assert.Equal(other.ToLowerInvariant(), host.Get<Client.Api.Subscription>().GetAsync().GetAwaiter().GetResult().Plan);
            }
        }
    }
}
