using System.Threading;
using System.Threading.Tasks;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// Calls the web API: JSON in and out, signed with the member's credentials once they are set.
    /// </summary>
    public interface IHttpClient
    {
        /// <summary>
        /// The web API's address, which its links (as to pictures) are formed on.
        /// </summary>
        string BaseUrl { get; }

        void SetCredentials(string username, string password);

        void ClearCredentials();

        Task<T> GetAsync<T>(string url, CancellationToken cancellationToken = default);

        Task<TResult> PostAsync<TResult>(string url, CancellationToken cancellationToken = default);

        Task<TResult> PostAsync<T, TResult>(string url, T item, CancellationToken cancellationToken = default);

        Task<TResult> PutAsync<T, TResult>(string url, T item, CancellationToken cancellationToken = default);

        Task DeleteAsync(string url, CancellationToken cancellationToken = default);
    }
}
