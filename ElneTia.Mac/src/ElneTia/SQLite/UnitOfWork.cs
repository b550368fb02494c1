#region

using System;
using System.Diagnostics;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;

#endregion

namespace ElneTia.SQLite
{
    [Preserve(AllMembers = true)]
    public class UnitOfWork : global::ElneTia.UnitOfWork.UnitOfWork
    {
        private readonly object _detectReentranceLock = new object();
        private bool _isInCommit;
        private readonly Container _container;
        private IFileLogger _fileLogger;

        public UnitOfWork(IChangeList changes, IAccessor accessor, IProfiler profiler, Container container) : base(changes, accessor, profiler)
        {
            _container = container;
        }

        private IFileLogger FileLogger => _fileLogger ??= Accessor.Get<IFileLogger>();

        /// <summary>
        /// The lock serializes threads. Because the lock is reentrant for its owner, the flag is
        /// what catches a nested Commit on the same thread.
        /// </summary>
        public override void Commit()
        {
            // Demarcate the commit process.
            lock (_detectReentranceLock)
            {
                if (_isInCommit)
                {
                    TrackingLastFileLogger.Log("Reentrant UnitOfWork.Commit call detected.", nameof(UnitOfWork), true);
                    if (Debugger.IsAttached)
                        Debugger.Break();
                    // Thrown before the try, so the nested call leaves the flag set for the outer
                    // commit to clear.
                    throw new ReentrantCommitException();
                }
                _isInCommit = true;

                // Opened before PerformCommit so all changes land or roll back together.
                _container.BeginTransaction();
                try
                {
                    using (Profiler.Step("UnitOfWork.Commit"))
                    {
                        // This gives a list of changes along with their commit callbacks
                        var changesToCommit = PerformCommit();
                        _container.Commit();
                        // Handlers run only after the data is committed. If one throws, there is
                        // no open transaction left to roll back.
                        ExecuteCommittedEvents(changesToCommit);
                    }
                }
                catch (ObjectDisposedException e)
                {
                    // NOTE: I'm not going to throw this exception because it's an unrecoverable failure.  Really this
                    // just indicated that a race occurred where the client tried to abort while we were committing.
                    // There is no harm in allowing the commit to complete; the app will close anyway.
                    FileLogger.WriteLine($"Attempted to access a connection that has already been disposed. {e.Message} \r\n {e.StackTrace}", nameof(UnitOfWork));
                }
                catch
                {
                    // Rollback is attempted only while the transaction is still open, which is not
                    // the case if it already committed.
                    if (_container.IsInTransaction)
                    {
                        _container.Rollback();
                    }
                    throw;
                }
                finally
                {
                    // Always reset, so a failed commit does not make every later Commit look
                    // reentrant.
                    _isInCommit = false;
                }
            }
        }

        public class ReentrantCommitException : Exception
        {
            #region Constructors

            public ReentrantCommitException() : base("Reentrant calls to UnitOfWork.Commit are not allowed.")
            { }

            #endregion
        }
    }
}
