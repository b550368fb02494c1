using System;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Asks the API's base address on a timer; any HTTP answer counts as reachable, a failed
    /// connection or a timeout as not.
    /// </summary>
    public class NetworkConnectivityService : INetworkConnectivityService
    {
        private readonly IHttpClient _httpClient;
        private readonly System.Net.Http.HttpClient _probe = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public NetworkConnectivityService(IHttpClient httpClient) : this(httpClient, TimeSpan.FromSeconds(10))
        {
        }

        public NetworkConnectivityService(IHttpClient httpClient, TimeSpan interval)
        {
            _httpClient = httpClient;
            // One probe at a time; late subscribers get the last answer.
            IsInternetAvailable = Observable.Timer(TimeSpan.Zero, interval)
                .Select(_ => Observable.FromAsync(IsReachableAsync))
                .Concat()
                .DistinctUntilChanged()
                .Replay(1)
                .RefCount();
        }

        public IObservable<bool> IsInternetAvailable { get; }

        private async Task<bool> IsReachableAsync()
        {
            try
            {
                using (await _probe.GetAsync(_httpClient.BaseUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    return true;
                }
            }
            catch (HttpRequestException)
            {
                return false;
            }
            catch (TaskCanceledException)
            {
                return false;
            }
        }
    }
}
