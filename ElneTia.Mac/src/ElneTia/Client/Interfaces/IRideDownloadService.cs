using System.Threading.Tasks;

namespace ElneTia.Client.Interfaces
{
    public interface IRideDownloadService
    {
        /// <summary>
        /// Keeps the ride's data from the server as its ride file here.
        /// </summary>
        Task DownloadAsync(string recordId);
    }
}
