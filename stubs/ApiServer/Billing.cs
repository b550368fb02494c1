// Stands in for the product's web API (billing side). Every member is unpaid; only a test's own in-process call,
// through these methods, may make one paid or give it a card. Nothing over HTTP, no setting, variable or flag reaches them.
using System;

namespace ApiServer
{
    public class Billing
    {
        public static readonly (string Plan, decimal Price, string Period, string Benefit)[] Options =
        {
            ("monthly", 19.99m, "month", null),
            ("annual", 189.00m, "year", "Save 21% compared to monthly"),
        };

        readonly Store _store;

        public Billing(Store store) { _store = store; }

        /// <summary>A member may ask for a refund within this many days of its first payment.</summary>
        public const int RefundDays = 30;

        /// <summary>
        /// Makes a member paid (active, on the given plan, next payment one period from today; first paid on the given day,
        /// today unless given) or unpaid again.
        /// </summary>
        public void SetPaid(string username, bool paid, string plan = "monthly", DateTime? firstPayment = null)
        {
            Change(username, m =>
            {
                m.Paid = paid;
                m.Canceling = false;
                m.Plan = paid ? plan : null;
                m.PaidThrough = paid ? NextPayment(plan) : null;
                m.FirstPayment = paid ? firstPayment ?? DateTime.Today : null;
            });
        }

        /// <summary>Gives a member a card on file (or removes it with a null brand).</summary>
        public void SetPaymentMethod(string username, string brand, string last4, int expMonth, int expYear)
        {
            Change(username, m => m.PaymentMethod = brand == null ? null : new PaymentMethod { Brand = brand, Last4 = last4, ExpMonth = expMonth, ExpYear = expYear });
        }

        internal static DateTime NextPayment(string plan)
        {
            var today = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);
            return plan == "annual" ? today.AddYears(1) : today.AddMonths(1);
        }

        void Change(string username, Action<Member> change)
        {
            lock (_store.Gate)
            {
                var m = _store.FindMember(username) ?? throw new ArgumentException($"No member '{username}'.");
                change(m);
                m.Modified = _store.Stamp();
            }
        }
    }
}
