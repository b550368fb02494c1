using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Http;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Wrapper class around .NET's HttpClient
    /// </summary>
    [Preserve(AllMembers = true)]
    public abstract class HttpClient : IHttpClient, IDisposable
    {
        private static readonly string ClientSupportLevelHeaderKey;
        public const string BaseUrlKey = "TrApiBaseUrl";
        private const string DefaultBaseUrl = "https://api.training-service.example/";
        private readonly List<IHttpExceptionHandler> _handlers = new List<IHttpExceptionHandler>();
        private readonly object _syncRoot = new object();
        private AuthenticationHeaderValue _authorization;
        protected System.Net.Http.HttpClient _client;
        private readonly FileLogWriter _logger;
        private string _baseUrl;
        private bool _baseUrlLogged;

        static HttpClient()
        {
            ClientSupportLevelHeaderKey = "ElneTia-ClientSupportLevel";
        }

        public HttpClient(ISystemInfoProvider systemInfoProvider, 
            IFileLogger fileLogger)
        {
            if (systemInfoProvider == null)
            {
                throw new ArgumentNullException("systemInfoProvider");
            }
            if (fileLogger == null)
            {
                throw new ArgumentNullException("fileLogger");
            }
            _logger = new FileLogWriter(fileLogger, "HttpClient");

            Agent = string.Format("{0} {1} ({2}; {3}) {4}",
                        systemInfoProvider.DisplayableVersion,
                        systemInfoProvider.Os,
                        systemInfoProvider.DeviceName,
                        CultureInfo.CurrentCulture.Name,
                        systemInfoProvider.Platform);
            ResetClient();
        }

        protected void ResetClient()
        {
            lock (_syncRoot)
            {
                _client?.Dispose();
                _client = CreateHttpClient(BaseUrl);

                _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                _client.DefaultRequestHeaders.Add("ElneTia-Agent", string.Format("{0} {1}", Agent, Configuration));
                string clientSupportLevel = ((int)ClientSupportLevel).ToString();
                _client.DefaultRequestHeaders.Add(ClientSupportLevelHeaderKey, clientSupportLevel);
                TrackingLastFileLogger.Log(string.Format("{0}: {1}", ClientSupportLevelHeaderKey, clientSupportLevel), "HttpClient", false);
            }
        }

        abstract protected ClientSupportLevel ClientSupportLevel { get; }
        abstract protected System.Net.Http.HttpClient CreateHttpClient(string baseUrl);

        ~HttpClient()
        {
            Dispose(false);
        }

        /// <summary>
        /// Identifiable user agent for the current device
        /// </summary>
        protected virtual string Agent
        {
            get;
            private set;
        }

        /// <summary>
        /// Base URL for the ElneTia API
        /// </summary>
        public string BaseUrl
        {
            get 
            {
                if (!string.IsNullOrWhiteSpace(_baseUrl))
                {
                    if (_baseUrlLogged == false)
                    {
                        _logger.WriteLine(string.Format("{0}: '{1}'", BaseUrlKey, _baseUrl));
                        _baseUrlLogged = true;
                    }
                    return _baseUrl;
                }
                _baseUrl = DefaultBaseUrl;

                string baseUrl;
                try
                {
                    // [Bug compatability] Ignore errors from getting base URL
                    baseUrl = GetBaseUrlFromConfig();
                    if (string.IsNullOrWhiteSpace(baseUrl))
                    {
                        return _baseUrl;
                    }
                }
                catch (Exception ex)
                {
                    _logger.WriteLine(string.Format("Error reading {0}. Exception:{1}", BaseUrlKey, ex));
                    return _baseUrl;
                }

                try
                {
                    var uri = new Uri(baseUrl);
                    if (uri.Host.ToLowerInvariant() != "localhost" && uri.Scheme.ToLowerInvariant() != "https")
                    {
                        throw new NotSupportedException(string.Format("HTTPS is required for non localhost URIs. {0}", baseUrl));
                    }

                    _baseUrl = uri.ToString();
                }
                catch (Exception ex)
                {
                    _logger.WriteLine(string.Format("Error using {0}. Exception:{1}", BaseUrlKey, ex));
                }
                return _baseUrl;
            }
        }

        protected string Configuration
        {
            get
            {
#if DEBUG
                return "Debug";
#else
                return "Release";
#endif
            }
        }

        public void ClearCredentials()
        {
            _authorization = null;
            _client.DefaultRequestHeaders.Authorization = null;
        }

        private HttpRequestMessage CreateRequest(string url, HttpMethod method)
        {
            return new HttpRequestMessage
            {
                Method = method,
                RequestUri = new Uri(new Uri(BaseUrl), url)
            };
        }

        private HttpRequestMessage CreateEmptyPostRequest(string url)
        {
            var request = CreateRequest(url, HttpMethod.Post);
            // .Net Core Compatibility: Avoid sending an invalid null request body.
            // ASP.Net Web API doesn't seem to mind a null content, but .Net Core does
            // and will throw an exception. Content-Length: 0 is currently acceptable to
            // both, so use that for null.
            request.Content = new ByteArrayContent(new byte[0]);
            return request;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Dispose of managed and unmanaged resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _client.Dispose();
            }
        }

        /// <summary>
        /// Allow configuration values to be read from resource sources
        /// </summary>
        /// <returns></returns>
        protected virtual string GetBaseUrlFromConfig()
        {
            return null;
        }

        public void SetCredentials(string username, string password)
        {
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(password))
            {
                _authorization = null;
            }
            else
            {
                _authorization = new AuthenticationHeaderValue(
                    "Basic",
                    Convert.ToBase64String(Encoding.GetEncoding("iso-8859-1").GetBytes(string.Format("{0}:{1}", username, password)))
                );
            }

            // prevent exception in .NET Core CTP5
            _client.DefaultRequestHeaders.Authorization = _authorization;
        }

        public async Task DeleteAsync(string url, CancellationToken cancellationToken = default)
        {
            using (var response = await SendAsync(() => CreateRequest(url, HttpMethod.Delete), cancellationToken))
            {
            }
        }

        /// <summary>
        /// Perform an HTTP GET request and return the results in a stream
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public async Task<Stream> GetAsync(string url, CancellationToken cancellationToken = default)
        {
            TrackingLastFileLogger.Log(string.Format("Starting download for url {0}", url), GetType().Name);
            var response = await SendAsync(() => CreateRequest(url, HttpMethod.Get), cancellationToken);
            TrackingLastFileLogger.Log(string.Format("Response headers for {0} have content-length: {1}", url, response.Content.Headers.ContentLength), GetType().Name);

            try
            {
                var stream = new StreamWithLifetimeManager(await response.Content.ReadAsStreamAsync());
                stream.Register(response);
                return stream;
            }
            catch
            {
                response.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Perform an HTTP GET request and return the results as the desired type
        /// </summary>
        /// <typeparam name="T">Return type</typeparam>
        /// <param name="url">URL for the request</param>
        /// <returns>Output of GET operation as an instance of T</returns>
        public async Task<T> GetAsync<T>(string url, CancellationToken cancellationToken = default)
        {
            var serializer = new JsonSerializer();
            using (var stream = await GetAsync(url, cancellationToken))
            using (var textReader = new StreamReader(stream))
            using (var jsonReader = new JsonTextReader(textReader))
            {
                return serializer.Deserialize<T>(jsonReader);
            }
        }

        /// <summary>
        /// Perform an HTTP POST that has no output
        /// </summary>
        /// <param name="url">URL for the request</param>
        /// <returns>An awaitable task</returns>
        public async Task PostAsync(string url, CancellationToken cancellationToken = default)
        {
            using (var response = await SendAsync(() => CreateEmptyPostRequest(url), cancellationToken))
            {
            }
        }

        /// <summary>
        /// Perform an HTTP POST with no input, but with output of type TResult
        /// </summary>
        /// <typeparam name="TResult"></typeparam>
        /// <param name="url"></param>
        /// <returns></returns>
        public async Task<TResult> PostAsync<TResult>(string url, CancellationToken cancellationToken = default)
        {
            using (var response = await SendAsync(() => CreateEmptyPostRequest(url), cancellationToken))
            {
                return await ParseJsonAsync<TResult>(response);
            }
        }


        /// <summary>
        /// Perform an HTTP POST that has no return value
        /// </summary>
        /// <typeparam name="T">Input type</typeparam>
        /// <param name="url">URL for the request</param>
        /// <param name="item">Item to POST</param>
        /// <returns>An awaitable task</returns>
        public Task PostAsync<T>(string url, T item, CancellationToken cancellationToken = default)
        {
            return PushAsync(url, item, HttpMethod.Post, cancellationToken);
        }

        /// <summary>
        /// Perform an HTTP POST with a particular input and output type
        /// </summary>
        /// <typeparam name="T">Input Type</typeparam>
        /// <typeparam name="TResult">Return type</typeparam>
        /// <param name="url">URL for the request</param>
        /// <param name="item">Item to POST</param>
        /// <returns>Output from the POST as type TResult</returns>
        public Task<TResult> PostAsync<T, TResult>(string url, T item, CancellationToken cancellationToken = default)
        {
            return PushAsync<T, TResult>(url, item, HttpMethod.Post, cancellationToken);
        }
        /// <summary>
        /// Push (POST or PUT) an item to the API and return with no result
        /// </summary>
        /// <typeparam name="T">Type of the item to push</typeparam>
        /// <param name="url">URL to use for the request</param>
        /// <param name="item">Item to serialize and push</param>
        /// <param name="method">HTTP method</param>
        private Task<HttpResponseMessage> PushAsync<T>(string url, T item, HttpMethod method, CancellationToken cancellationToken)
        {
            return SendAsync(delegate
            {
                var request = CreateRequest(url, method);
                var pushStreamContent = new PushStreamContent(
                    (stream, httpContent, transportContext) =>
                    {
                        var serializer = new JsonSerializer();
                        using (var writer = new StreamWriter(stream))
                        {
                            serializer.Serialize(writer, item);
                            writer.Flush();
                        }
                    },
                    "application/json");
                request.Content = new CompressedContent(pushStreamContent, "gzip");

                return request;
            }, cancellationToken);
        }

        /// <summary>
        /// Push (POST or PUT) an item to the API and return with results
        /// </summary>
        /// <typeparam name="T">Type of the item to push</typeparam>
        /// <typeparam name="TResult">Type of the expected output of push</typeparam>
        /// <param name="url">URL to use for the request</param>
        /// <param name="item">Item to serialize and push</param>
        /// <param name="method">HTTP method</param>
        private async Task<TResult> PushAsync<T, TResult>(string url, T item, HttpMethod method, CancellationToken cancellationToken)
        {
            using (var response = await PushAsync(url, item, method, cancellationToken))
            {
                return await ParseJsonAsync<TResult>(response);
            }
        }

        /// <summary>
        /// Perform an HTTP PUT that has no return value
        /// </summary>
        /// <typeparam name="T">Input type</typeparam>
        /// <param name="url">URL for the request</param>
        /// <param name="item">Item to PUT</param>
        /// <returns>An awaitable task</returns>
        public Task PutAsync<T>(string url, T item, CancellationToken cancellationToken = default)
        {
            return PushAsync(url, item, HttpMethod.Put, cancellationToken);
        }

        /// <summary>
        /// Perform an HTTP PUT with a particular input and output type
        /// </summary>
        /// <typeparam name="T">Input Type</typeparam>
        /// <typeparam name="TResult">Return type</typeparam>
        /// <param name="url">URL for the request</param>
        /// <param name="item">Item to PUT</param>
        /// <returns>Output from the PUT as type TResult</returns>
        public Task<TResult> PutAsync<T, TResult>(string url, T item, CancellationToken cancellationToken = default)
        {
            return PushAsync<T, TResult>(url, item, HttpMethod.Put, cancellationToken);
        }

        virtual protected async Task<HttpResponseMessage> SendAsync(
            Func<HttpRequestMessage> createRequest, CancellationToken cancellationToken = default,
            HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead)
        {
            using (var request = createRequest())
            {
                HttpResponseMessage response;
                try
                {
                    response = await _client.SendAsync(request, completionOption, cancellationToken).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    throw new Exception($"HTTP Failure: {request.Method} {request.RequestUri}", ex);
                }

                if (!response.IsSuccessStatusCode)
                {
                    var exception = new HttpException(response.StatusCode, response.ReasonPhrase);

                    bool handled = false;
                    lock (_handlers)
                    {
                        _logger.WriteLine($"HTTP exception received: {exception} | Request: {Regex.Replace(request.ToString(), @"(Authorization\: )([^\r\n]*)", "$1[redacted]")}", true);

                        foreach (IHttpExceptionHandler httpExceptionHandler in _handlers)
                        {
                            handled |= httpExceptionHandler.Handle(exception, request.RequestUri.ToString());
                        }
                    }

                    if (!handled)
                    {
                        throw exception;
                    }
                }

                return response;
            }
        }

        public void Register(IHttpExceptionHandler handler)
        {
            if (handler == null) { throw new ArgumentNullException(nameof(handler)); }

            lock (_handlers)
            {
                if (!_handlers.Contains(handler))
                {
                    _handlers.Add(handler);
                }
            }
        }

        public void Unregister(IHttpExceptionHandler handler)
        {
            if (handler == null) { throw new ArgumentNullException(nameof(handler)); }

            lock (_handlers)
            {
                _handlers.Remove(handler);
            }
        }

        private async Task<T> ParseJsonAsync<T>(HttpResponseMessage response)
        {
            var serializer = new JsonSerializer();
            using (var textReader = new StreamReader(await response.Content.ReadAsStreamAsync()))
            using (var jsonReader = new JsonTextReader(textReader))
            {
                return serializer.Deserialize<T>(jsonReader);
            }
        }
    }
}
