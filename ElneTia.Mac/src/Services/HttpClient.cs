/*
 * Supplies the Mac-specific parts of the shared HTTP client. It reports the desktop support level,
 * reads the base URL from user defaults and builds a System.Net.Http.HttpClient over
 * ModernHttpClient's NativeMessageHandler.
 */
using System;
using System.Net;
using System.Net.Http;

using Foundation;
using ModernHttpClient;

using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;

namespace ElneTia.Mac.Services
{
    /// <summary>
    /// Concrete implementation of <see cref="IHttpClient"/>
    /// </summary>
    /// <seealso cref="ElneTia.Client.Services.HttpClient" />
    public class HttpClient : Client.Services.HttpClient
    {
        public HttpClient(ISystemInfoProvider systemInfoProvider, IFileLogger logger)
            : base(systemInfoProvider, logger)
        { }

        protected override ClientSupportLevel ClientSupportLevel => ClientSupportLevel.Desktop;

        /// <summary>
        /// The user default named by BaseUrlKey, e.g. "-TrApiBaseUrl http://localhost:5080/" on the command line.
        /// </summary>
        protected override string GetBaseUrlFromConfig()
        {
            // Returns null when the key has no value in the defaults or the launch arguments.
            return NSUserDefaults.StandardUserDefaults.StringForKey(BaseUrlKey);
        }

        protected override System.Net.Http.HttpClient CreateHttpClient(string baseUrl)
        {
            // Sends requests through the system's default proxy and decompresses gzip-encoded
            // responses.
            var handler = new NativeMessageHandler
            {
                Proxy = WebRequest.DefaultWebProxy,
                UseProxy = true,
                AutomaticDecompression = DecompressionMethods.GZip
            };
            // The Uri constructor throws when baseUrl is null, relative or malformed, so a missing
            // config value fails here.
            return new System.Net.Http.HttpClient(handler)
            {
                BaseAddress = new Uri(baseUrl)
            };
        }
    }
}
