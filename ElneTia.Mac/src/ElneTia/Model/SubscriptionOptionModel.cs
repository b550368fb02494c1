/*
 * One plan choice offered with a subscription; unlike SubscriptionModel.Price, this Price is never
 * null.
 */
namespace ElneTia.Model
{
    public class SubscriptionOptionModel
    {
        public string Plan { get; set; }

        public decimal Price { get; set; }

        public string Period { get; set; }

        public string Benefit { get; set; }
    }
}
