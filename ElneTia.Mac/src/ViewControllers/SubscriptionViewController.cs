/*
 * Connects the macOS subscription screen to its view model using ReactiveUI. Inside ViewDidLoad,
 * commands are bound to footer, account and change-view buttons. One-way bindings push billing,
 * payment and plan-option values into the view, sometimes through a formatting lambda. The
 * annual/monthly choice runs in a loop: button clicks write ChangeViewModel.Option, and an
 * observer of Option sets both buttons' selected state. Every binding and subscription is passed
 * to RegisterWith(this) so its lifetime is tied to the controller.
 */
using System;
using CoreGraphics;
using ReactiveUI;
using System.Reactive.Linq;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Extensions;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.ViewControllers
{
    public class SubscriptionViewController : ViewController<SubscriptionView, SubscriptionViewModel>
    {
        protected override void ViewDidLoad()
        {
            // The base ViewDidLoad runs first so that View and its subviews exist before the
            // bindings below reach into them.
            base.ViewDidLoad();

            #region footer

            this.BindCommand(ViewModel, vm => vm.CancelCommand, vc => vc.View.Footer.CancelSubscriptionButton).RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.ContinueCommand, vc => vc.View.Footer.ContinueSubscriptionButton).RegisterWith(this);

            #endregion

            #region content

            #region account

            this.BindCommand(ViewModel, vm => vm.DrillInCommand, vc => vc.View.Content.AccountView.DrillInButton).RegisterWith(this);

            // Activated has no command, so the event is wrapped in an observable. The task
            // returned by ReturnToProfileAsync is not awaited, and the null-conditional call does
            // nothing if no ViewModel is set.
            Observable.FromEventPattern(ev => View.Footer.CloseButton.Activated += ev, ev => View.Footer.CloseButton.Activated -= ev)
                .Subscribe(_ => ViewModel?.ReturnToProfileAsync()).RegisterWith(this);

            // State is passed to the view as a whole, and the view decides from it what to show.
            this.OneWayBind(ViewModel, vm => vm.State, vc => vc.View.State).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.NextBillingDateFormatted, vc => vc.View.NextBillingDateFormatted).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.LoadingText, vc => vc.View.Content.LoadingView.Text.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.PriceFormattedBald, vc => vc.View.Content.SummaryTile.PriceFormattedBald).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.BillingPeriodicityAbbreviation, vc => vc.View.Content.SummaryTile.BillingPeriodicityAbbreviation).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.BillingPeriodicityAdjective, vc => vc.View.Content.SummaryTile.BillingPeriodicityAdjective).RegisterWith(this);

            // The title is built from the adjective, so an adjective of "Monthly" gives "Monthly
            // Subscription". A null adjective leaves just " Subscription", because interpolation
            // renders null as empty.
            this.OneWayBind(ViewModel, vm => vm.BillingPeriodicityAdjective, vc => vc.View.Content.AccountView.DrillInButton.Title, x => $"{x} Subscription").RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.PaymentInstitution, vc => vc.View.Content.AccountView.PaymentView.MethodView.Institution).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodSummary, vc => vc.View.Content.AccountView.PaymentView.MethodView.Summary.StringValue).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.IsInRefundPeriod, vc => vc.View.Content.AccountView.PaymentView.IsRefundViewVisible).RegisterWith(this);

            #endregion

            #region change

            // These bindings follow the nested path through ChangeViewModel, so they update if
            // either ChangeViewModel itself or the inner property is replaced.
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.Current, vc => vc.View.ChangeView.Current).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.NextBillingDateFormatted, vc => vc.View.ChangeView.NextBillingDateFormatted).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.PaidThruDateFormatted, vc => vc.View.ChangeView.PaidThruDateFormatted).RegisterWith(this);

            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.AnnualOption.BenefitMessage, vc => vc.View.ChangeView.AnnualBenefitMessage).RegisterWith(this);

            // Each option button shows its adverb with a fixed prefix. For example, "annually"
            // becomes "Billed annually".
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.AnnualOption.PeriodicityAdverb, vc => vc.View.ChangeView.Content.AnnualButton.Description, x => $"Billed {x}").RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.AnnualOption.PeriodicityNoun, vc => vc.View.ChangeView.Content.AnnualButton.Period).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.AnnualOption.PriceFormattedBald, vc => vc.View.ChangeView.Content.AnnualButton.Price).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.MonthlyOption.PeriodicityAdverb, vc => vc.View.ChangeView.Content.MonthlyButton.Description, x => $"Billed {x}").RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.MonthlyOption.PeriodicityNoun, vc => vc.View.ChangeView.Content.MonthlyButton.Period).RegisterWith(this);
            this.OneWayBind(ViewModel, vm => vm.ChangeViewModel.MonthlyOption.PriceFormattedBald, vc => vc.View.ChangeView.Content.MonthlyButton.Price).RegisterWith(this);

            this.BindCommand(ViewModel, vm => vm.ChangeViewModel.SaveCommand, vc => vc.View.ChangeView.Footer.SaveButton).RegisterWith(this);

            // WhenAnyValue emits the current Option once at subscription and again on every
            // change. The button states are therefore correct from the start and after each click.
            this.WhenAnyValue(vc => vc.ViewModel.ChangeViewModel.Option).Subscribe(o =>
            {
                // The check compares references, not values. Any Option that is not the exact
                // AnnualOption instance, including null, selects the monthly button.
                if (ReferenceEquals(o, ViewModel.ChangeViewModel.AnnualOption))
                {
                    View.ChangeView.Content.AnnualButton.ControlState = ControlState.Selected;
                    View.ChangeView.Content.MonthlyButton.ControlState = ControlState.Normal;
                }
                else
                {
                    View.ChangeView.Content.AnnualButton.ControlState = ControlState.Normal;
                    View.ChangeView.Content.MonthlyButton.ControlState = ControlState.Selected;
                }
            })
            .RegisterWith(this);

            #region buttons

            // The click handlers only set Option. The button states then change through the
            // observer above, so a selection made in code and one made by clicking look the same.
            Observable.FromEventPattern(ev => View.ChangeView.Content.AnnualButton.Activated += ev, ev => View.ChangeView.Content.AnnualButton.Activated -= ev)
                .Subscribe(_ => ViewModel.ChangeViewModel.Option = ViewModel.ChangeViewModel.AnnualOption)
                .RegisterWith(this);

            Observable.FromEventPattern(ev => View.ChangeView.Content.MonthlyButton.Activated += ev, ev => View.ChangeView.Content.MonthlyButton.Activated -= ev)
                .Subscribe(_ => ViewModel.ChangeViewModel.Option = ViewModel.ChangeViewModel.MonthlyOption)
                .RegisterWith(this);

            // Closing the change view calls Refresh rather than SaveCommand. The null-conditional
            // call skips it if ViewModel is unset.
            Observable.FromEventPattern(ev => View.ChangeView.Footer.CloseButton.Activated += ev, ev => View.ChangeView.Footer.CloseButton.Activated -= ev)
                .Subscribe(_ => ViewModel?.Refresh())
                .RegisterWith(this);

            #endregion

            #endregion

            #endregion
        }
    }
}
