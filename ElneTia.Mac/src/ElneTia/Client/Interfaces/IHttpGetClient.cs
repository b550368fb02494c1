using System.Threading.Tasks;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Plain GETs of whole addresses, outside the API and its credentials (pictures and the like).
    /// </summary>
    public interface IHttpGetClient
    {
        /// <summary>
        /// The body of the answer, whatever its status.
        /// </summary>
        Task<byte[]> GetAsync(string url);
    }
}
