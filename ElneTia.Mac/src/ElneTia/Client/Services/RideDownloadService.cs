/*
 * Reads a ride's points by record id, then hands them to the workout record file service to write
 * under the same id; the write runs only after the read completes.
 */
using System.Threading.Tasks;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services
{
    public class RideDownloadService : IRideDownloadService
    {
        readonly IAccessor _accessor;

        public RideDownloadService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public async Task DownloadAsync(string recordId)
        {
            var points = await _accessor.Get<IWorkoutRecordFileReader>().ReadAsync(recordId);
            _accessor.Get<IWorkoutRecordFileService>().Write(recordId, points);
        }
    }
}
