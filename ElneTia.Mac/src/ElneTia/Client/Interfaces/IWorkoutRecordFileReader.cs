using System.Collections.Generic;
using System.Threading.Tasks;
using ElneTia.Model.V3;

namespace ElneTia.Client.Interfaces
{
    public interface IWorkoutRecordFileReader
    {
        /// <summary>
        /// The ride's samples, one a second.
        /// </summary>
        Task<IList<WorkoutRecordPointModel>> ReadAsync(string recordId);
    }
}
