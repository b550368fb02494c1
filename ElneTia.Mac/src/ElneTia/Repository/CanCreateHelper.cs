/*
 * Turns a new TEntity into a queued insert. Create fills and queues it, ChangeHelper later runs
 * the handlers and Perform hands the insert to the repository, and Rollback undoes the batch's
 * inserts on failure. CommitCreate defers the handlers' Committed notice until the commit
 * callbacks run.
 */
using System;
using System.Collections.Generic;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;

namespace ElneTia.Repository
{
    public class CanCreateHelper<TEntity, TKey> : ChangeHelper<TEntity, TKey, ICanCreate<TEntity>> where TEntity : class, IEntity<TKey>, new()
    {
        public CanCreateHelper(ICanCreate<TEntity> repository, IEnumerable<IChangeEventHandler<TEntity, TKey, ICanCreate<TEntity>>> handlers, IAccessor accessor)
            : base(repository, handlers, accessor)
        {
        }

        /// <summary>
        /// Each argument sets the property of the same name, then the initialization runs. The new
        /// entity is inserted when the unit of work commits.
        /// </summary>
        public TEntity Create(Action<TEntity> initialization, IDictionary<string, object> args)
        {
            var entity = new TEntity();
            if (args != null)
            {
                foreach (var arg in args)
                {
                    // Each key must name a public instance property of TEntity and each value must
                    // fit its type; otherwise the call throws before anything is queued.
                    typeof(TEntity).GetProperty(arg.Key).SetValue(entity, arg.Value);
                }
            }

            // Runs after the arguments, so it can overwrite any of them.
            initialization?.Invoke(entity);
            Queue(entity);
            return entity;
        }

        public void CommitCreate(TEntity entity) => Committed(entity);

        protected override void Perform(TEntity entity) => Repository.CommitCreate(entity);

        protected override void Rollback(TEntity entity) => Repository.RollbackCreate(entity);
    }
}
