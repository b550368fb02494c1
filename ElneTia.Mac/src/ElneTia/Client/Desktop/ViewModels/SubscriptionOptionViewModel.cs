/*
 * A bindable holder of one plan's display text, with each setter notifying only on change.
 */
using ReactiveUI;

namespace ElneTia.Client.Desktop.ViewModels
{
    /// <summary>
    /// One billing choice (annual or monthly) offered on the change screen.
    /// </summary>
    public class SubscriptionOptionViewModel : ViewModel
    {
        string _benefitMessage;
        string _periodicityAdverb;
        /// <summary>
        /// Set from the option's period as given, e.g. "year", while the adverb is derived from it.
        /// </summary>
        string _periodicityNoun;
        /// <summary>
        /// The price without currency, formatted like "9.5" or "120" by the subscription view
        /// model.
        /// </summary>
        string _priceFormattedBald;

        public string BenefitMessage
        {
            get { return _benefitMessage; }
            set { this.RaiseAndSetIfChanged(ref _benefitMessage, value); }
        }

        public string PeriodicityAdverb
        {
            get { return _periodicityAdverb; }
            set { this.RaiseAndSetIfChanged(ref _periodicityAdverb, value); }
        }

        public string PeriodicityNoun
        {
            get { return _periodicityNoun; }
            set { this.RaiseAndSetIfChanged(ref _periodicityNoun, value); }
        }

        public string PriceFormattedBald
        {
            get { return _priceFormattedBald; }
            set { this.RaiseAndSetIfChanged(ref _priceFormattedBald, value); }
        }
    }
}
