using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ElneTia.Interfaces;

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
            // Reading and changing the subscription go through the billing service, which comes
            // with its own issue.
            CancelCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Cancelling the subscription needs the billing service."));
            ContinueCommand = ReactiveCommand.Create(() => throw new NotImplementedException("Continuing the subscription needs the billing service."));
            DrillInCommand = ReactiveCommand.Create(() => { State = SubscriptionViewModelState.Changing; });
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
        /// Closes this screen and shows the profile in its place.
        /// </summary>
        public Task ReturnToProfileAsync()
        {
            var engine = Accessor.Get<IPresentationEngine>();
            engine.Remove(RegionNames.Modal, this);
            engine.Add<ProfileViewModel>(RegionNames.Modal);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Reads the subscription again.
        /// </summary>
        public void Refresh()
        {
            State = SubscriptionViewModelState.Loading;
            throw new NotImplementedException("Reading the subscription needs the billing service.");
        }
    }
}
