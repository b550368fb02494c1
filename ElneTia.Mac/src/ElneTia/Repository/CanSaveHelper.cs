/*
 * Queues saves through ChangeHelper: Perform asks the repository to write each queued entity, and
 * Rollback reverses the whole batch if one fails.
 */
using System.Collections.Generic;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;

namespace ElneTia.Repository
{
    public class CanSaveHelper<TEntity, TKey> : ChangeHelper<TEntity, TKey, ICanSave<TEntity>> where TEntity : class, IEntity<TKey>
    {
        public CanSaveHelper(ICanSave<TEntity> repository, IEnumerable<IChangeEventHandler<TEntity, TKey, ICanSave<TEntity>>> handlers, IAccessor accessor)
            : base(repository, handlers, accessor)
        {
        }

        /// <summary>
        /// Nothing is written here; the queue holds the object itself, so edits made before the
        /// commit are what gets saved.
        /// </summary>
        public void Save(TEntity entity) => Queue(entity);

        public void CommitSave(TEntity entity) => Committed(entity);

        protected override void Perform(TEntity entity) => Repository.CommitSave(entity);

        protected override void Rollback(TEntity entity) => Repository.RollbackSave(entity);
    }
}
