/*
 * The payment method a SubscriptionModel reports, as a brand and a summary text.
 */
namespace ElneTia.Model
{
    public class SubscriptionPaymentMethodModel
    {
        public string Brand { get; set; }

        public string Summary { get; set; }
    }
}
