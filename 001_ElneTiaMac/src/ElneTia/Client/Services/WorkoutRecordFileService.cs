using System.Collections.Generic;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Model.V3;

namespace ElneTia.Client.Services
{
    public class WorkoutRecordFileService : IWorkoutRecordFileService, IWorkoutRecorderFactory, IWorkoutRecordFileReader
    {
        readonly IAccessor _accessor;

        public WorkoutRecordFileService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        /// <summary>
        /// Reads the ride's data as the server keeps it: GET workout-records/{id}/data.
        /// </summary>
        public async Task<IList<WorkoutRecordPointModel>> ReadAsync(string recordId)
        {
            var data = await _accessor.Get<ApiClientContext>().GetAsync<WorkoutRecordDataModel>("workout-records/" + recordId + "/data");
            return data.Points;
        }
    }
}
