// Stands in for the product's web API: a handle on a server started in-process, with its data and billing.
using System;
using Microsoft.AspNetCore.Builder;

namespace ApiServer
{
    public sealed class RunningApiServer : IDisposable
    {
        readonly WebApplication _app;

        internal RunningApiServer(WebApplication app, Store store, string url)
        {
            _app = app;
            Store = store;
            Billing = new Billing(store);
            Url = url.TrimEnd('/') + "/";
            // The program's HttpClient accepts plain http only for the host name "localhost".
            ClientBaseUrl = $"http://localhost:{new Uri(Url).Port}/";
        }

        /// <summary>The bound address, e.g. http://127.0.0.1:43121/.</summary>
        public string Url { get; }
        /// <summary>The value for the program's TrApiBaseUrl user default, e.g. http://localhost:43121/.</summary>
        public string ClientBaseUrl { get; }
        public Store Store { get; }
        /// <summary>The only way to make a member paid or give it a payment method.</summary>
        public Billing Billing { get; }

        public void Dispose()
        {
            _app.StopAsync().GetAwaiter().GetResult();
            _app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
