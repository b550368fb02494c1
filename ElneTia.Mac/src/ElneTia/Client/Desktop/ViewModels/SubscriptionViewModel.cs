/*
 * Shows and edits the member's subscription: Refresh marks the panel Loading, fetches the
 * subscription, and on the main thread Show copies it into the display fields and into the
 * embedded change view model. The cancel and continue commands pass their returned models straight
 * to Show, and a save on the change screen triggers another Refresh. State decides which panel
 * appears and is set last in Show, after every field is filled.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using ReactiveUI;
using ElneTia.Client.Api;
using ElneTia.Interfaces;
using ElneTia.Model;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// The member's subscription: what is paid, how, until when, and changing or cancelling it.
    /// </summary>
    public class SubscriptionViewModel : ViewModel
    {
        SubscriptionViewModelState _state;
        string _nextBillingDateFormatted;
        string _priceFormattedBald;
        string _billingPeriodicityAbbreviation;
        string _billingPeriodicityAdjective;
        string _paymentInstitution;
        string _paymentMethodSummary;
        bool _isInRefundPeriod;

        public SubscriptionViewModel(IAccessor accessor) : base(accessor)
        {
            ChangeViewModel = accessor.Get<SubscriptionChangeViewModel>();
            var subscription = accessor.Get<Subscription>();
            CancelCommand = ReactiveCommand.CreateFromTask(async () => Show(await subscription.CancelAsync()));
            ContinueCommand = ReactiveCommand.CreateFromTask(async () => Show(await subscription.ResumeAsync()));
            // Only switches the panel to the change screen; nothing is fetched.
            DrillInCommand = ReactiveCommand.Create(() => { State = SubscriptionViewModelState.Changing; });
            // A saved plan is read back, so the panel shows it as the billing side now has it.
            Register(ChangeViewModel.SaveCommand.Subscribe(_ => Refresh()));
            Refresh();
        }

        public SubscriptionChangeViewModel ChangeViewModel { get; }

        public ReactiveCommand<Unit, Unit> CancelCommand { get; }

        public ReactiveCommand<Unit, Unit> ContinueCommand { get; }

        public ReactiveCommand<Unit, Unit> DrillInCommand { get; }

        public SubscriptionViewModelState State
        {
            get { return _state; }
            set
            {
                this.RaiseAndSetIfChanged(ref _state, value);
                // LoadingText is computed from State, so its change has to be announced here by
                // hand.
                this.RaisePropertyChanged(nameof(LoadingText));
            }
        }

        public string LoadingText => State == SubscriptionViewModelState.Loading ? "Loading subscription..." : string.Empty;

        public string NextBillingDateFormatted
        {
            get { return _nextBillingDateFormatted; }
            set { this.RaiseAndSetIfChanged(ref _nextBillingDateFormatted, value); }
        }

        public string PriceFormattedBald
        {
            get { return _priceFormattedBald; }
            set { this.RaiseAndSetIfChanged(ref _priceFormattedBald, value); }
        }

        public string BillingPeriodicityAbbreviation
        {
            get { return _billingPeriodicityAbbreviation; }
            set { this.RaiseAndSetIfChanged(ref _billingPeriodicityAbbreviation, value); }
        }

        public string BillingPeriodicityAdjective
        {
            get { return _billingPeriodicityAdjective; }
            set { this.RaiseAndSetIfChanged(ref _billingPeriodicityAdjective, value); }
        }

        public string PaymentInstitution
        {
            get { return _paymentInstitution; }
            set { this.RaiseAndSetIfChanged(ref _paymentInstitution, value); }
        }

        public string PaymentMethodSummary
        {
            get { return _paymentMethodSummary; }
            set { this.RaiseAndSetIfChanged(ref _paymentMethodSummary, value); }
        }

        public bool IsInRefundPeriod
        {
            get { return _isInRefundPeriod; }
            set { this.RaiseAndSetIfChanged(ref _isInRefundPeriod, value); }
        }

        /// <summary>
        /// Closes this screen, back to the profile it was opened from, or shows the profile in its place.
        /// </summary>
        public Task ReturnToProfileAsync()
        {
            var engine = Accessor.Get<IPresentationEngine>();
            engine.Remove(RegionNames.Modal, this);
            // A profile already in the modal region is left in place, so returning does not stack
            // a second one.
            if (!engine.ItemsInRegion(RegionNames.Modal).OfType<ProfileViewModel>().Any())
                engine.Add<ProfileViewModel>(RegionNames.Modal);
            // All the work is synchronous, so an already completed task is returned.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the subscription again.
        /// </summary>
        public void Refresh()
        {
            State = SubscriptionViewModelState.Loading;
            // Shown on the main thread, where the panel's bindings were made, so none of them misses a value.
            Accessor.Get<Subscription>().GetAsync().ContinueWith(t => RxApp.MainThreadScheduler.Schedule(() => Show(t.Result)), TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        void Show(SubscriptionModel model)
        {
            // Falls back to the paid-through date when there is no next billing date; if both are
            // null the text is null.
            var date = FormatDate(model.NextBillingDate ?? model.PaidThroughDate);
            NextBillingDateFormatted = date;
            PriceFormattedBald = FormatPrice(model.Price);
            // Only "year" and "month" are recognised; any other period leaves the abbreviation and
            // the adjective null.
            BillingPeriodicityAbbreviation = model.Period == "year" ? "yr" : model.Period == "month" ? "mo" : null;
            BillingPeriodicityAdjective = Adjective(model.Period);
            PaymentInstitution = model.PaymentMethod?.Brand;
            PaymentMethodSummary = model.PaymentMethod?.Summary;
            IsInRefundPeriod = model.IsInRefundPeriod;

            ChangeViewModel.Current = Adjective(model.Period);
            ChangeViewModel.NextBillingDateFormatted = date;
            ChangeViewModel.PaidThruDateFormatted = FormatDate(model.PaidThroughDate);
            foreach (var option in model.Options)
            {
                // Any plan other than "annual" fills MonthlyOption, so a later such option
                // overwrites an earlier one.
                var target = option.Plan == "annual" ? ChangeViewModel.AnnualOption : ChangeViewModel.MonthlyOption;
                target.BenefitMessage = option.Benefit;
                // Any period other than "year" is labelled monthly.
                target.PeriodicityAdverb = option.Period == "year" ? "annually" : "monthly";
                target.PeriodicityNoun = option.Period;
                target.PriceFormattedBald = FormatPrice(option.Price);
            }
            // Chosen by the same annual-or-else rule as the cards, so Option is always one of the
            // two instances the save command compares against.
            ChangeViewModel.Option = model.Plan == "annual" ? ChangeViewModel.AnnualOption : ChangeViewModel.MonthlyOption;

            // Unknown or missing statuses fall through to Unauthorized.
            State = model.Status == "active" ? SubscriptionViewModelState.Authorized
                : model.Status == "canceling" ? SubscriptionViewModelState.Canceling
                : SubscriptionViewModelState.Unauthorized;
        }

        static string Adjective(string period) => period == "year" ? "Annual" : period == "month" ? "Monthly" : null;

        /// <summary>
        /// Invariant culture keeps English month abbreviations whatever the machine's locale.
        /// </summary>
        static string FormatDate(DateTime? date) => date?.ToString("MMM d, yyyy", CultureInfo.InvariantCulture);

        /// <summary>
        /// At most two decimals with trailing zeros dropped: 9.50 → "9.5", 120 → "120", 9.999 →
        /// "10".
        /// </summary>
        static string FormatPrice(decimal? price) => price?.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
