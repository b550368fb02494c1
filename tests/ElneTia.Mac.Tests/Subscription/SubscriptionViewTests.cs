/*
 * Shows the subscription panel for a paid annual member with a card in a new modal region. It
 * checks the header, plan button, card summary, refund link and footer buttons, then opens the
 * change view and selects the monthly plan. The view model has finished loading before the region
 * shows it, so the views are built from loaded values on the test's thread.
 */
using System.Threading;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Regions;
using ElneTia.Mac.Tests.Regions;
using ElneTia.Mac.Tests.SignIn;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.Views;
using Xunit;

namespace ElneTia.Mac.Tests.Subscription
{
    /// <summary>
    /// The subscription panel's own views in the modal region, for a member the test made paid. The view
    /// model loads before the panel shows and the test clicks only what answers at once, so every view is
    /// touched on the test's thread, which plays the main thread; a reload from the server would update
    /// the views from a pool thread that waits for the main loop.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class SubscriptionViewTests
    {
        [Fact]
        public void The_panel_shows_plan_card_and_refund_link_and_opens_the_change_view()
        {
            using var server = ApiServer.ApiHost.Start();
            server.Billing.SetPaid("alex", true, "annual");
            server.Billing.SetPaymentMethod("alex", "Visa", "4242", 8, 2030);
            using var host = new SignInHost(server.ClientBaseUrl);
            host.Get<ApiClientContext>().SetCredentials("alex", "pedal-hard-1");
            var vm = host.Get<SubscriptionViewModel>();
            // Blocks the test's thread for up to 200 × 50 ms, ten seconds, until the first load
            // has finished.
            for (var i = 0; i < 200 && vm.State == SubscriptionViewModelState.Loading; i++)
                Thread.Sleep(50);
            Assert.Equal(SubscriptionViewModelState.Authorized, vm.State);

            var regions = new RegionHost();
            var modal = new ModalRegion(500);
            regions.Registry.Register(RegionNames.Modal, modal);
            regions.Registry.Register<SubscriptionViewModel, SubscriptionViewController>(RegionNames.Modal, false, false);
            regions.Engine.Show(RegionNames.Modal, vm);
            // The view comes from the controller the region made for this view model.
            var view = (SubscriptionView)modal.GetController(vm).View;

            var payment = view.Content.AccountView.PaymentView;
            Assert.Equal("Subscription", view.Header.Title.StringValue);
            Assert.Equal("Annual Subscription", view.Content.AccountView.DrillInButton.Title);
            Assert.Equal(("Visa", "Visa ending in 4242, expires 08/2030"), (payment.MethodView.Institution, payment.MethodView.Summary.StringValue));
            Assert.True(payment.IsRefundViewVisible);
            Assert.Contains(payment.RefundView.Subviews, x => (x as AppKit.NSButton)?.Title == "Refund Policy");
            // For an active subscription Cancel shows and Continue is hidden.
            Assert.Equal((false, true), (view.Footer.CancelSubscriptionButton.Hidden, view.Footer.ContinueSubscriptionButton.Hidden));

            view.Content.AccountView.DrillInButton.PerformClick(null);
            var change = view.ChangeView;
            // The change view is added as a subview of the panel itself.
            Assert.Contains(change, view.Subviews);
            Assert.Equal(("Change Plan", "Save", "Close"), (change.Header.Title.StringValue, change.Footer.SaveButton.Title, change.Footer.CloseButton.Title));
            Assert.Equal(("189", "year", "Billed annually"), (change.Content.AnnualButton.Price, change.Content.AnnualButton.Period, change.Content.AnnualButton.Description));
            Assert.Equal(("19.99", "month", "Billed monthly"), (change.Content.MonthlyButton.Price, change.Content.MonthlyButton.Period, change.Content.MonthlyButton.Description));
            // Annual starts selected because it is the member's current plan.
            Assert.Equal((true, false), (Selected(change.Content.AnnualButton), Selected(change.Content.MonthlyButton)));

            // The click sets Option and the selection at once, with no call to the server, so no
            // main-loop wait is needed.
            change.Content.MonthlyButton.PerformClick(null);
            Assert.Same(vm.ChangeViewModel.MonthlyOption, vm.ChangeViewModel.Option);
            Assert.Equal((false, true), (Selected(change.Content.AnnualButton), Selected(change.Content.MonthlyButton)));
        }

        /// <summary>
        /// A plan button counts as selected only in ControlState.Selected.
        /// </summary>
        private static bool Selected(SubscriptionPlanButton button) => button.ControlState == ControlState.Selected;
    }
}
