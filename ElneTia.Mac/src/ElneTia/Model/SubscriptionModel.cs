using System;
using System.Collections.Generic;

namespace ElneTia.Model
{
    /// <summary>
    /// The member's subscription as the billing side of the API answers it.
    /// </summary>
    public class SubscriptionModel
    {
        /// <summary>
        /// "inactive", "active" or "canceling".
        /// </summary>
        public string Status { get; set; }

        public string Plan { get; set; }

        public decimal? Price { get; set; }

        public string Period { get; set; }

        public DateTime? NextBillingDate { get; set; }

        public DateTime? PaidThroughDate { get; set; }

        public SubscriptionPaymentMethodModel PaymentMethod { get; set; }

        public bool IsInRefundPeriod { get; set; }

        public List<SubscriptionOptionModel> Options { get; set; } = new List<SubscriptionOptionModel>();
    }
}
