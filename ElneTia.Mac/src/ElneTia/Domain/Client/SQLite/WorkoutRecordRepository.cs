/*
 * Workout-record repository that runs consistency checks before each save. Both FTP fields must
 * pass the FTP validity check, and a record marked as an outside ride must have the Idle
 * synchronization state and the Finished state. A failed check is logged with the record's Id and
 * the stack trace, but the save still goes ahead.
 */
using System;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using ReactiveUI;
using SQLite;
using ElneTia.Client.Data.Message;
using ElneTia.Client.Domain;
using ElneTia.Client.Domain.Serializer;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Core.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;
using ElneTia.Utilities;

namespace ElneTia.Domain.Client.SQLite
{
    public class WorkoutRecordRepository : RepositoryString<WorkoutRecord>
    {
        public WorkoutRecordRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        public override void Save(WorkoutRecord entity)
        {
            // FTP and OriginalFtp are checked separately, so a record with both values invalid
            // produces two log entries.
            if (!Calculations.IsFtpValid(entity.Ftp))
            {
                FailValidation($"WorkoutRecord with invalid Ftp is being saved. WorkoutRecordGuid: {entity.Id}, Ftp: {entity.Ftp}. {Environment.StackTrace}");
            }

            if (!Calculations.IsFtpValid(entity.OriginalFtp))
            {
                FailValidation($"WorkoutRecord with invalid OriginalFtp is being saved. WorkoutRecordGuid: {entity.Id}, OriginalFtp: {entity.OriginalFtp}. Stacktrace: {Environment.StackTrace}");
            }

            // Outside rides have extra rules: a SynchronizationState other than Idle and a State
            // other than Finished are each logged separately.
            if (entity.IsOutside)
            {
                if (entity.SynchronizationState != ElneTia.Interfaces.Enum.SynchronizationState.Idle)
                {
                    FailValidation($"ElneTiaApp issue #1238. Outside ride being saved with unexpected SynchronizationState. WorkoutRecordGuid: {entity.Id}, SynchronizationState: {entity.SynchronizationState}, Stacktrace: {Environment.StackTrace}");
                }

                if (entity.State != ElneTia.Interfaces.Enum.WorkoutRecordClientState.Finished)
                {
                    FailValidation($"ElneTiaApp issue #1238. Outside ride being saved with unexpected State. WorkoutRecordGuid: {entity.Id}, State: {entity.State}, Stacktrace: {Environment.StackTrace}");
                }
            }

            // This is reached after every check, whatever the outcome, because FailValidation only
            // logs.
            base.Save(entity);
        }

        /// <summary>
        /// Writes the message through TrackingLastFileLogger under this class's name; it neither
        /// throws nor returns a result.
        /// </summary>
        void FailValidation(string message)
        {
            TrackingLastFileLogger.Log(message, GetType().Name, true);
        }

    }

}
