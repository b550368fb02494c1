/*
 * Wraps one HttpClient that asks for JSON and gzip and decompresses gzip bodies automatically. It
 * offers GET as raw bytes, as a string with its status code, or as a stream.
 */
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;

namespace ElneTia.NonPortable.Http
{
    public class HttpGetClient : IHttpGetClient
    {
        private readonly HttpClient _client;

        public HttpGetClient()
        {
            _client = new HttpClient(new HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.GZip });
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            // The gzip Accept-Encoding header goes with the handler's AutomaticDecompression, so
            // callers receive bodies that are already decompressed.
            _client.DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
        }

        public async Task<byte[]> GetAsync(string url)
        {
            HttpResponseMessage response = await _client.GetAsync(url);
            // The body is read whatever the status code, so an error response comes back as its
            // error body bytes.
            return await response.Content.ReadAsByteArrayAsync();
        }

        public async Task<HttpContentResult<string>> GetStringAsync(string url)
        {
            var result = new HttpContentResult<string>();

            HttpResponseMessage response = await _client.GetAsync(url);
            result.StatusCode = response.StatusCode;

            // Only 200 counts as success. Any other status, including 204 or 201, returns with
            // Content left unset, and only StatusCode filled in.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                return result;
            }

            result.Content = await response.Content.ReadAsStringAsync();

            return result;
        }

        public Task<Stream> GetStreamAsync(string url)
        {
            return _client.GetStreamAsync(url);
        }
    }
}
