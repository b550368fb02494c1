using System.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Domain;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.Client.Desktop.Services
{
    public class WorkoutRecordModelService : IWorkoutRecordModelService
    {
        readonly IAccessor _accessor;

        public WorkoutRecordModelService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public async Task SaveNotesAsync(WorkoutRecordModel record)
        {
            await _accessor.Get<ApiClientContext>().PutAsync<object, Model.V3.WorkoutRecordModel>("workout-records/" + record.Id + "/notes", new { notes = record.Notes });
            var local = _accessor.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().FirstOrDefault(x => x.Id == record.Id);
            if (local == null) return;
            local.Notes = record.Notes;
            _accessor.Get<ICanSave<WorkoutRecord>>().Save(local);
        }
    }
}
