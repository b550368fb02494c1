/*
 * Queues deletions through ChangeHelper. Delete only records the entity and enlists the
 * repository; the delete happens in Perform when the unit of work saves it, Rollback restores
 * every entity of a failed batch, and CommitDelete postpones the handlers' Committed calls until
 * the commit.
 */
using System.Collections.Generic;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;

namespace ElneTia.Repository
{
    public class CanDeleteHelper<TEntity, TKey> : ChangeHelper<TEntity, TKey, ICanDelete<TEntity>> where TEntity : class, IEntity<TKey>
    {
        public CanDeleteHelper(ICanDelete<TEntity> repository, IEnumerable<IChangeEventHandler<TEntity, TKey, ICanDelete<TEntity>>> handlers, IAccessor accessor)
            : base(repository, handlers, accessor)
        {
        }

        public void Delete(TEntity entity) => Queue(entity);

        public void CommitDelete(TEntity entity) => Committed(entity);

        protected override void Perform(TEntity entity) => Repository.CommitDelete(entity);

        protected override void Rollback(TEntity entity) => Repository.RollbackDelete(entity);
    }
}
