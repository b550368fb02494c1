/*
 * Saves a finished ride locally and uploads it later. SaveAsync writes the samples file, stores a
 * copy of the record marked Pending and commits, then awaits each completing listener in turn.
 * UploadAsync sends the record with the samples read back from that file, applies the server's
 * reply to the stored record, marks it Idle and commits.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ElneTia.Adapter;
using ElneTia.Client.Api;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Interfaces.Repository;
using ElneTia.Model.V3;

namespace ElneTia.Client.Services
{
    public class WorkoutRecordService : IWorkoutRecordService
    {
        readonly IAccessor _accessor;

        public WorkoutRecordService(IAccessor accessor)
        {
            _accessor = accessor;
        }

        public async Task SaveAsync(WorkoutRecord record, IList<WorkoutRecordPointModel> points)
        {
            // The samples file is written before the record is created, so a Pending record has
            // its data on disk when UploadAsync reads it.
            _accessor.Get<IWorkoutRecordFileService>().Write(record.Id, points);
            // The state is set on the passed record itself, so the caller's object changes too;
            // Copy then carries it to the new row.
            record.SynchronizationState = SynchronizationState.Pending;
            _accessor.Get<ICanCreate<WorkoutRecord>>().Create(x => Copy(record, x), null);
            _accessor.Get<IUnitOfWork>().Commit();
            foreach (var listener in _accessor.GetAll<IWorkoutCompletingListener>())
            {
                // Listeners run one at a time; one that throws stops the ones after it, after the
                // record has already been committed.
                await listener.OnWorkoutCompletingAsync(record);
            }
        }

        public async Task UploadAsync(WorkoutRecord record)
        {
            var summary = await _accessor.Get<WorkoutRecords>().UploadAsync(new WorkoutRecordModel
            {
                Id = record.Id,
                WorkoutId = record.WorkoutId,
                Name = record.Name,
                Started = record.Started,
                DurationSeconds = (int) record.Duration.TotalSeconds,
                Ftp = record.Ftp,
                OriginalFtp = record.OriginalFtp,
                IsOutside = record.IsOutside,
                PowerSource = record.PowerSource,
                Notes = record.Notes,
                Data = _accessor.Get<IWorkoutRecordFileService>().Read(record.Id)?.ToList()
            });
            // The stored row is found by id; when there is none, the passed record is updated and
            // saved instead.
            var local = _accessor.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().FirstOrDefault(x => x.Id == record.Id) ?? record;
            _accessor.Get<ISyncAdapter<WorkoutRecord, WorkoutRecordModel>>().Update(local, summary);
            local.SynchronizationState = SynchronizationState.Idle;
            _accessor.Get<ICanSave<WorkoutRecord>>().Save(local);
            _accessor.Get<IUnitOfWork>().Commit();
        }

        /// <summary>
        /// Copies every saved field, the id included, so the created row has the same id as the
        /// samples file.
        /// </summary>
        static void Copy(WorkoutRecord from, WorkoutRecord to)
        {
            to.Id = from.Id;
            to.MemberId = from.MemberId;
            to.WorkoutId = from.WorkoutId;
            to.Name = from.Name;
            to.Started = from.Started;
            to.Duration = from.Duration;
            to.Ftp = from.Ftp;
            to.OriginalFtp = from.OriginalFtp;
            to.IsOutside = from.IsOutside;
            to.PowerSource = from.PowerSource;
            to.Notes = from.Notes;
            to.SynchronizationState = from.SynchronizationState;
            to.State = from.State;
        }
    }
}
