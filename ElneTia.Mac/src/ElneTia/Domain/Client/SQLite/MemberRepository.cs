/*
 * Member repository that checks the FTP value before each save and, when the value fails
 * validation, logs the member's Id, username, FTP and the current stack trace.
 */
using System;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using ReactiveUI;
using SQLite;
using ElneTia.Client.Data.Message;
using ElneTia.Client.Domain;
using ElneTia.Client.Domain.Serializer;
using ElneTia.Core.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;
using ElneTia.Utilities;

namespace ElneTia.Domain.Client.SQLite
{
    public class MemberRepository : RepositoryInt<Member>
    {
        public MemberRepository(IAccessor accessor, Container container, IUnitOfWork unitOfWork) : base(accessor, container, unitOfWork)
        {
        }

        public override void Save(Member entity)
        {
            // The check only logs: an invalid FTP does not stop the save, so the member still
            // reaches the base Save below.
            if (!Calculations.IsFtpValid(entity.Ftp))
            {
                TrackingLastFileLogger.Log($"Member with invalid FTP is being saved. Member ID: {entity.Id} Username: {entity.Username} FTP: {entity.Ftp} Stacktrace: {Environment.StackTrace}", GetType().Name, true);
            }

            base.Save(entity);
        }

    }
}
