using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;

namespace ElneTia.Repository
{
    /// <summary>
    /// Queues one kind of change for a repository, enlists the repository with the unit of work,
    /// and performs the queued changes through the change's event handlers when the unit of work
    /// saves the repository.
    /// </summary>
    public abstract class ChangeHelper<TEntity, TKey, TChange> where TEntity : class, IEntity<TKey> where TChange : IRepository
    {
        private readonly List<TEntity> _pending = new List<TEntity>();
        private readonly IChangeEventHandler<TEntity, TKey, TChange>[] _handlers;
        private readonly IAccessor _accessor;

        protected ChangeHelper(TChange repository, IEnumerable<IChangeEventHandler<TEntity, TKey, TChange>> handlers, IAccessor accessor)
        {
            Repository = repository;
            _handlers = handlers?.ToArray() ?? new IChangeEventHandler<TEntity, TKey, TChange>[0];
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        protected TChange Repository { get; }

        protected void Queue(TEntity entity)
        {
            lock (_pending)
            {
                _pending.Add(entity);
            }

            _accessor.Get<IChangeList>().Enlist(Repository);
        }

        /// <summary>
        /// Performs the queued changes in order. When one fails, the transaction they share is
        /// rolled back, so every change of the batch is rolled back here and the failure rethrown.
        /// </summary>
        public void SaveChanges()
        {
            TEntity[] pending;
            lock (_pending)
            {
                pending = _pending.ToArray();
                _pending.Clear();
            }

            for (var i = 0; i < pending.Length; i++)
            {
                try
                {
                    foreach (var handler in _handlers)
                    {
                        handler.Performing(pending[i]);
                    }

                    Perform(pending[i]);
                }
                catch
                {
                    foreach (var entity in pending)
                    {
                        Rollback(entity);
                    }

                    throw;
                }
            }
        }

        /// <summary>
        /// Called back by the repository once it has written the change.
        /// </summary>
        protected void Committed(TEntity entity)
        {
            _accessor.Get<IChangeList>().OnCommitted(() =>
            {
                foreach (var handler in _handlers)
                {
                    handler.Committed(entity);
                }
            });
        }

        protected abstract void Perform(TEntity entity);

        protected abstract void Rollback(TEntity entity);
    }
}
