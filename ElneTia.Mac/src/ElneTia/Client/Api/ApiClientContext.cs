using System;
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Model;

namespace ElneTia.Client.Api
{
    /// <summary>
    /// What the API classes share: the HTTP client and the credentials it signs with. After a
    /// restart the credentials come from the account store, before the first call.
    /// </summary>
    public class ApiClientContext
    {
        public const string Root = "api/v1/";

        private readonly IAccountStore _accountStore;
        private bool _hasCredentials;

        public ApiClientContext(IHttpClient httpClient, IAccountStore accountStore)
        {
            HttpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            _accountStore = accountStore ?? throw new ArgumentNullException(nameof(accountStore));
        }

        public IHttpClient HttpClient { get; }

        public void SetCredentials(string username, string password)
        {
            HttpClient.SetCredentials(username, password);
            _hasCredentials = true;
        }

        public Task<T> GetAsync<T>(string path)
        {
            EnsureCredentials();
            return HttpClient.GetAsync<T>(Root + path);
        }

        /// <summary>
        /// PUT api/v1/{path} with no content of its own.
        /// </summary>
        public Task<T> PutAsync<T>(string path)
        {
            EnsureCredentials();
            return HttpClient.PutAsync<object, T>(Root + path, null);
        }

        public Task<T> PutAsync<TItem, T>(string path, TItem item)
        {
            EnsureCredentials();
            return HttpClient.PutAsync<TItem, T>(Root + path, item);
        }

        public Task<T> PostAsync<T>(string path)
        {
            EnsureCredentials();
            return HttpClient.PostAsync<T>(Root + path);
        }

        public Task<T> PostAsync<TItem, T>(string path, TItem item)
        {
            EnsureCredentials();
            return HttpClient.PostAsync<TItem, T>(Root + path, item);
        }

        public Task DeleteAsync(string path)
        {
            EnsureCredentials();
            return HttpClient.DeleteAsync(Root + path);
        }

        void EnsureCredentials()
        {
            if (!_hasCredentials && _accountStore.Account != null)
            {
                SetCredentials(_accountStore.Account.Username, _accountStore.Account.Password);
            }
        }

        /// <summary>
        /// Every live item of a kind: GET api/v1/{resource}.
        /// </summary>
        public Task<SyncPageModel<TModel>> GetItemsAsync<TModel>(string resource)
        {
            return GetAsync<SyncPageModel<TModel>>(resource);
        }
    }
}
