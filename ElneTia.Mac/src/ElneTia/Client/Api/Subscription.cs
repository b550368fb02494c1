/*
 * Each call goes through the shared ApiClientContext. It prefixes api/v1/ and loads stored
 * credentials before the request, then returns the SubscriptionModel the server sends back.
 */
using System;
using System.Threading.Tasks;
using ElneTia.Model;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// The member's subscription: reading it, changing its plan, cancelling and resuming it.
    /// </summary>
    public class Subscription
    {
        private readonly ApiClientContext _context;

        public Subscription(ApiClientContext context)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
        }

        public Task<SubscriptionModel> GetAsync()
        {
            return _context.GetAsync<SubscriptionModel>("subscription");
        }

        public Task<SubscriptionModel> ChangePlanAsync(string plan)
        {
            // The body is an anonymous object whose single property is named plan, so the
            // serialized field name follows this parameter's name.
            return _context.PutAsync<object, SubscriptionModel>("subscription/plan", new { plan });
        }

        public Task<SubscriptionModel> CancelAsync()
        {
            // A bodiless POST; cancelling and resuming differ only in the path.
            return _context.PostAsync<SubscriptionModel>("subscription/cancel");
        }

        public Task<SubscriptionModel> ResumeAsync()
        {
            return _context.PostAsync<SubscriptionModel>("subscription/resume");
        }
    }
}
