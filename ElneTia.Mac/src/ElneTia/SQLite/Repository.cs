#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.Domain.Client.SQLite;
using ElneTia.SQLite;

#endregion

namespace ElneTia.SQLite
{
    /// <summary>
    /// Base repository that queues created and saved entities until SaveChanges. The helpers
    /// perform each change through its event handlers and call back into the Commit and Rollback
    /// methods here.
    /// </summary>
    public abstract class Repository<TEntity, TKey> : ICanSave<TEntity>, ICanCreate<TEntity>,
        IRepository<TEntity>, IRepository, ICanDelete<TEntity>, ICanGetById<TEntity, TKey>, ICanQueryByLinq<TEntity>, ICanGetCount<TEntity>
        where TEntity : class, IEntity<TKey>, new()
    {
        public abstract string DataSystemName { get; }

        private readonly object _syncLock = new object();
        private readonly global::ElneTia.Repository.CanSaveHelper<TEntity, TKey> _canSaveHelper;
        private readonly global::ElneTia.Repository.CanCreateHelper<TEntity, TKey> _canCreateHelper;
        private readonly global::ElneTia.Repository.CanDeleteHelper<TEntity, TKey> _canDeleteHelper;
        private readonly IList<TEntity> _createdEntities;
        private readonly IList<TEntity> _savedEntities;
        protected readonly Container Container;

        protected Repository(IAccessor accessor, IEnumerable<IRepositoryEventHandler<TEntity>> eventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, TKey, ICanCreate<TEntity>>> createEventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, TKey, ICanDelete<TEntity>>> deleteEventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, TKey, ICanSave<TEntity>>> saveEventHandlers,
            Container container, IUnitOfWork unitOfWork)
        {
            EventHandlers = eventHandlers;
            Container = container;
            Accessor = accessor;
            UnitOfWork = unitOfWork;

            // Created out of laziness.  I didn't want to have to do this everywhere
            _canSaveHelper = new global::ElneTia.Repository.CanSaveHelper<TEntity, TKey>(this, saveEventHandlers, accessor);
            _canCreateHelper = new global::ElneTia.Repository.CanCreateHelper<TEntity, TKey>(this, createEventHandlers, accessor);
            _canDeleteHelper = new global::ElneTia.Repository.CanDeleteHelper<TEntity, TKey>(this, deleteEventHandlers, accessor);

            _createdEntities = new List<TEntity>();
            _savedEntities = new List<TEntity>();
        }

        public IAccessor Accessor { get; }
        public IEnumerable<IRepositoryEventHandler<TEntity>> EventHandlers { get; set; }
        public bool IsAsync => false;
        public IUnitOfWork UnitOfWork { get; }

        /// <summary>
        /// An entity is handled once per batch. Repeat calls, and entities created in the same
        /// batch, are ignored until SaveChanges clears the lists.
        /// </summary>
        public virtual void Save(TEntity entity)
        {
            lock (_syncLock)
            {
                // Don't save if we just created it.  That would just be silly
                if (_savedEntities.Contains(entity) || _createdEntities.Contains(entity))
                    return;
                // The entity is recorded before the helper runs. A nested Save of the same entity
                // on this thread passes the reentrant lock and then returns at the check above.
                _savedEntities.Add(entity);
                _canSaveHelper.Save(entity);
            }
        }

        public void SaveChanges()
        {
            lock (_syncLock)
            {
                // I have to perform the create first so that if one of the event handlers looks it up after changing the date
                // it can find it.  Yeah, it's a hack but it works.
                _canCreateHelper.SaveChanges();
                _canDeleteHelper.SaveChanges();
                _canSaveHelper.SaveChanges();
                // Kind of a sticking point since I can't lock _createdEntities to get a snapshot of all entities.  Create I 
                // can because that list is used to process the events.  But insert and update don't use a snapshot, so if the unit
                // of work modifies them it will invalidate our Select and throw an exception.
                foreach (TEntity entity in _createdEntities)
                {
                    // Only entities still listed get managed. RollbackCreate removes the ones
                    // whose create failed.
                    Container.Manage(entity);
                }
                // Clearing ends the batch, so the same entities can be saved or created again in
                // the next one.
                _createdEntities.Clear();
                _savedEntities.Clear();
            }
        }

        public TEntity Create(Action<TEntity> initialization, IDictionary<string, object> args)
        {
            lock (_syncLock)
            {
                TEntity newEntity = _canCreateHelper.Create(initialization, args);
                // Tracking the new entity makes Save ignore it and CommitSave skip its update
                // until SaveChanges.
                _createdEntities.Add(newEntity);
                return newEntity;
            }
        }

        public TEntity Create(IDictionary<string, object> args)
        {
            return Create(null, args);
        }

        /// <summary>
        /// Unlike Save and Create, deletes are not tracked here and take no lock.
        /// </summary>
        public void Delete(TEntity entity)
        {
            _canDeleteHelper.Delete(entity);
        }

        public TEntity GetById(TKey id)
        {
            // Returns null when nothing matches, and throws InvalidOperationException if the
            // predicate matches more than one row.
            return Container.Query<TEntity>().SingleOrDefault(GetByIdPredicate(id));
        }

        public IQueryable<TEntity> Query()
        {
            return Container.Query<TEntity>();
        }

        public int GetCount()
        {
            return Container.Table<TEntity>().Count();
        }

        public void CommitSave(TEntity entity)
        {
            // Yeah, this seems odd, but what it's doing is saving the database first, then calling the CommitSave
            // event for db sync purposes.  If the update was saved BEFORE it was written to the db, it would be saved
            // and sync'd.  Then our own save request would come in, the DB would update, report 0 changes written
            // because the data wasn't there, and we would end up overwriting our changes.  Saving first to ourselves
            // ensures that everything will match up.  HOWEVER!!!!!  This also means that modules are invoked in the
            // order they are registered, which may or may not always be what we're going to want.
            if (_createdEntities.Contains(entity))
            {
                return;
            }
            // The row is written before the helper's CommitSave, the same order CommitCreate and
            // CommitDelete use.
            Container.Update(entity);
            _canSaveHelper.CommitSave(entity);
        }

        public void RollbackSave(TEntity entity)
        {
            lock (_syncLock)
            {
                // Removing the entity lets a later Save in the same batch queue it again.
                _savedEntities.Remove(entity);
            }
        }

        public void CommitCreate(TEntity entity)
        {
            Container.Insert(entity);
            _canCreateHelper.CommitCreate(entity);
        }

        public void RollbackCreate(TEntity entity)
        {
            lock (_syncLock)
            {
                // Once removed, the entity is no longer managed on SaveChanges, and Save stops
                // ignoring it.
                _createdEntities.Remove(entity);
            }
        }

        public void CommitDelete(TEntity entity)
        {
            Container.Delete(entity);
            _canDeleteHelper.CommitDelete(entity);
        }

        public void RollbackDelete(TEntity entity)
        {
            // Deletes are event once committed
        }

        protected abstract Expression<Func<TEntity, bool>> GetByIdPredicate(TKey id);

        protected virtual global::SQLite.TableQuery<TEntity> Query(string constraint)
        {
            global::SQLite.TableQuery<TEntity> query = Container.Table<TEntity>();
            // A null, empty or whitespace constraint leaves the whole table.
            if (!string.IsNullOrWhiteSpace(constraint))
            {
                query = query.Constrain(constraint);
            }
            return query;
        }

        protected virtual global::SQLite.TableQuery<TEntity> Query(string constraint, Expression<Func<TEntity, bool>> predicate)
        {
            global::SQLite.TableQuery<TEntity> query = Container.Table<TEntity>();
            if (!string.IsNullOrWhiteSpace(constraint))
            {
                query = query.Constrain(constraint);
            }
            // A null predicate leaves the query unfiltered.
            if (predicate is not null)
            {
                query = query.Where(predicate);
            }
            return query;
        }

        #region Ordering
        /// <summary>
        /// Built on first use and reused afterwards.
        /// </summary>
        public OrderingFactory<TEntity> OrderingFactory => _orderingFactory ??= new OrderingFactory<TEntity>();
        private OrderingFactory<TEntity> _orderingFactory;

        private TEntity[] Get(global::SQLite.TableQuery<TEntity> query, IOrderingInfo<TEntity> orderInfo = null)
        {
            global::ElneTia.Domain.Client.SQLite.OrderingItem<TEntity> orderingItem = orderInfo?.CreateItem<OrderingItem<TEntity>>(OrderingFactory);
            // With no orderInfo, or no item created from it, rows come back in whatever order the
            // query yields.
            if (orderingItem != null)
                query = orderingItem.Order(query);
            // ToArray runs the query, and every row then goes through Container.ManageAll before
            // it is returned.
            return Container.ManageAll(query.ToArray()).ToArray();
        }

        protected TEntity[] ConstrainedGet(string constraint, IOrderingInfo<TEntity> orderInfo = null)
        {
            return Get(Query(constraint), orderInfo);
        }

        protected TEntity[] ConstrainedGet(string constraint, Expression<Func<TEntity, bool>> predicate, IOrderingInfo<TEntity> orderInfo = null)
        {
            return Get(Query(constraint, predicate), orderInfo);
        }

        #endregion Ordering
    }
}
