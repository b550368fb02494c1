/*
 * Each method works on one ride through the accessor's services. The server call comes first, and
 * the local WorkoutRecord, found by id through Local, is changed and committed after it. The map
 * picture is taken from the file store when it is already there and downloaded otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Api;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.Interfaces.Repository;
using ElneTia.NonPortable;
using ElneTia.NonPortable.Extensions;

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
            var local = Local(record.Id);
            // With no local copy the server already holds the notes, so nothing is saved or
            // committed here.
            if (local == null) return;
            local.Notes = record.Notes;
            _accessor.Get<ICanSave<WorkoutRecord>>().Save(local);
            _accessor.Get<IUnitOfWork>().Commit();
        }

        public Task ResyncAsync(WorkoutRecordModel record)
        {
            return _accessor.Get<IWorkoutRecordService>().UploadAsync(Local(record.Id));
        }

        /// <summary>
        /// A ride not uploaded yet is only here.
        /// </summary>
        public async Task DeleteAsync(WorkoutRecordModel record)
        {
            var local = Local(record.Id);
            // A missing local row gives null here, and null is not Pending, so the server copy is
            // deleted; only a Pending row skips the server.
            if (local?.SynchronizationState != SynchronizationState.Pending)
                await _accessor.Get<WorkoutRecords>().DeleteAsync(record.Id);
            if (local == null) return;
            _accessor.Get<ICanDelete<WorkoutRecord>>().Delete(local);
            _accessor.Get<IUnitOfWork>().Commit();
        }

        /// <summary>
        /// The picture is kept in the file store as "OutdoorRideImages/&lt;record id&gt;.png" in the application data.
        /// </summary>
        public void RequestOutsideImage(WorkoutRecordModel record)
        {
            // For record id "42" the file looked for is OutdoorRideImages/42.png.
            var name = record.Id + ".png";
            var kept = new FileId(Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "OutdoorRideImages"), name);
            if (_accessor.Get<IFileStore>().FileExists(kept))
            {
                record.OutsideImage = kept;
                return;
            }
            // The download uses the record's map image URL from WorkoutRecords, and OutsideImage
            // is set to each value the returned observable yields.
            ProfileViewModel.DownloadPicture(_accessor, "OutdoorRideImages", name, () => Task.FromResult(_accessor.Get<WorkoutRecords>().MapImageUrl(record.Id)))
                .Subscribe(x => record.OutsideImage = x);
        }

        /// <summary>
        /// Loads every WorkoutRecord and matches the id in memory; null when the ride is not stored
        /// here.
        /// </summary>
        WorkoutRecord Local(string id) => _accessor.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().FirstOrDefault(x => x.Id == id);
    }
}
