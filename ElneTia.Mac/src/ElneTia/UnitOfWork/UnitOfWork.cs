using System;
using System.Linq;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;

namespace ElneTia.UnitOfWork
{
    /// <summary>
    /// Writes the changes the repositories queued, then runs their committed callbacks. A subclass
    /// wraps PerformCommit in its store's transaction.
    /// </summary>
    public abstract class UnitOfWork : IUnitOfWork
    {
        private readonly IChangeList _changes;

        protected UnitOfWork(IChangeList changes, IAccessor accessor, IProfiler profiler)
        {
            _changes = changes ?? throw new ArgumentNullException(nameof(changes));
            Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
            Profiler = profiler ?? throw new ArgumentNullException(nameof(profiler));
        }

        protected IAccessor Accessor { get; }

        protected IProfiler Profiler { get; }

        public IQueryable<T> Query<T>() where T : class
        {
            return Accessor.Get<ICanQueryByLinq<T>>().Query();
        }

        public abstract void Commit();

        /// <summary>
        /// Saves every enlisted repository, including those enlisted while saving, and returns the
        /// callbacks to run once the transaction has committed. On failure they are dropped.
        /// </summary>
        protected Action[] PerformCommit()
        {
            try
            {
                IRepository repository;
                while ((repository = _changes.TakeRepository()) != null)
                {
                    repository.SaveChanges();
                }

                return _changes.TakeCommitted();
            }
            catch
            {
                _changes.TakeCommitted();
                throw;
            }
        }

        protected void ExecuteCommittedEvents(Action[] committed)
        {
            foreach (var callback in committed)
            {
                callback();
            }
        }
    }
}
