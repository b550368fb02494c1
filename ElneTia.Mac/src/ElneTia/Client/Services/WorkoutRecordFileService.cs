/*
 * Stores a finished ride's samples as one JSON file per record id under the application data
 * folder and reads them back, asking the server when no file is there. It also creates the
 * recorders that collect samples during a ride.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Model.V3;
using ElneTia.NonPortable.Extensions;
using Newtonsoft.Json;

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
        /// Each recorder wraps the given record and starts with no samples.
        /// </summary>
        public IWorkoutRecorder Create(WorkoutRecord record) => new WorkoutRecorder(record);

        /// <summary>
        /// Under WorkoutRecords in the application data folder, as JSON.
        /// </summary>
        public void Write(string recordId, IList<WorkoutRecordPointModel> points)
        {
            // The folder is created first so that the first write succeeds; WriteAllText replaces
            // any earlier file for the same id.
            Directory.CreateDirectory(Path.GetDirectoryName(PathOf(recordId)));
            File.WriteAllText(PathOf(recordId), JsonConvert.SerializeObject(points));
        }

        public IList<WorkoutRecordPointModel> Read(string recordId) =>
            File.Exists(PathOf(recordId)) ? JsonConvert.DeserializeObject<List<WorkoutRecordPointModel>>(File.ReadAllText(PathOf(recordId))) : null;

        static string PathOf(string recordId) => Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "WorkoutRecords", recordId + ".json");

        /// <summary>
        /// Reads the ride's file here, else its data as the server keeps it: GET workout-records/{id}/data.
        /// </summary>
        public async Task<IList<WorkoutRecordPointModel>> ReadAsync(string recordId)
        {
            var points = Read(recordId);
            if (points != null) return points;
            // The server's points are returned as they are and not written to a local file.
            var data = await _accessor.Get<ApiClientContext>().GetAsync<WorkoutRecordDataModel>("workout-records/" + recordId + "/data");
            return data.Points;
        }
    }
}
