/*
 * Holds the plan-change screen's state: the current plan text, billing dates and the two option
 * cards, all filled in by the subscription view model, plus a save command that sends the chosen
 * plan. Option must be set to one of the two option instances for the save to send the intended
 * plan.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ElneTia.Client.Api;
using ElneTia.Interfaces;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// Switching the subscription between annual and monthly billing.
    /// </summary>
    public class SubscriptionChangeViewModel : ViewModel
    {
        string _current;
        string _nextBillingDateFormatted;
        string _paidThruDateFormatted;
        SubscriptionOptionViewModel _option;

        public SubscriptionChangeViewModel(IAccessor accessor) : base(accessor)
        {
            var subscription = accessor.Get<Subscription>();
            // Compared by reference, so any Option other than the AnnualOption instance, including
            // null, saves "monthly".
            SaveCommand = ReactiveCommand.CreateFromTask(async () => { await subscription.ChangePlanAsync(ReferenceEquals(Option, AnnualOption) ? "annual" : "monthly"); });
        }

        public string Current
        {
            get { return _current; }
            set { this.RaiseAndSetIfChanged(ref _current, value); }
        }

        public string NextBillingDateFormatted
        {
            get { return _nextBillingDateFormatted; }
            set { this.RaiseAndSetIfChanged(ref _nextBillingDateFormatted, value); }
        }

        public string PaidThruDateFormatted
        {
            get { return _paidThruDateFormatted; }
            set { this.RaiseAndSetIfChanged(ref _paidThruDateFormatted, value); }
        }

        /// <summary>
        /// Both option instances are created once and only their fields change, which keeps the
        /// reference check in SaveCommand valid.
        /// </summary>
        public SubscriptionOptionViewModel AnnualOption { get; } = new SubscriptionOptionViewModel();

        public SubscriptionOptionViewModel MonthlyOption { get; } = new SubscriptionOptionViewModel();

        /// <summary>
        /// The option picked; one of AnnualOption and MonthlyOption.
        /// </summary>
        public SubscriptionOptionViewModel Option
        {
            get { return _option; }
            set { this.RaiseAndSetIfChanged(ref _option, value); }
        }

        public ReactiveCommand<Unit, Unit> SaveCommand { get; }
    }
}
