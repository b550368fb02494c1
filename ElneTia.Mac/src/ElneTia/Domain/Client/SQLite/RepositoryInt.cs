/*
 * Client-side base for repositories of int-keyed entities. It gathers the registered repository
 * and change event handlers for the entity type from the accessor and passes them, with the
 * container and unit of work, to the shared SQLite repository base. It also adds helpers that
 * narrow queries with SQL constraints.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using ReactiveUI;
using SQLite;
using ElneTia.Client.Data.Message;
using ElneTia.Client.Domain.Serializer;
using ElneTia.Client.Interfaces;
using ElneTia.Client.Services;
using ElneTia.Core.Interfaces;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Attributes;
using ElneTia.Interfaces.Core;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;
using ElneTia.SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    [Preserve(AllMembers = true)]
    public class RepositoryInt<TEntity> : ElneTia.SQLite.RepositoryInt<TEntity> where TEntity : class, IEntity<int>, new()
    {
        /// <summary>
        /// The handler lists for repository events and for create, delete and save changes are
        /// fetched from the accessor while this object is being constructed.
        /// </summary>
        public RepositoryInt(IAccessor accessor, Container container, IUnitOfWork unitOfWork) 
            : base(
                accessor, 
                accessor.GetAll<IRepositoryEventHandler<TEntity>>(), 
                accessor.GetAll<IChangeEventHandler<TEntity, int, ICanCreate<TEntity>>>(), 
                accessor.GetAll<IChangeEventHandler<TEntity, int, ICanDelete<TEntity>>>(), 
                accessor.GetAll<IChangeEventHandler<TEntity, int, ICanSave<TEntity>>>(), 
                container,
                unitOfWork)
        {
        }

        public override string DataSystemName => "ElneTiaClient";

        /// <summary>
        /// Counts the rows that match both the SQL constraint and the predicate, using the base
        /// Query.
        /// </summary>
        protected int ConstrainedCount(string constraint, Expression<Func<TEntity, bool>> predicate) => Query(constraint, predicate).Count();

        public TEntity[] FindAll(int[] ids)
        {
            if (ids == null) throw new ArgumentNullException(nameof(ids));
            // An empty Id array returns an empty result without querying; otherwise ids {1,2,3}
            // become the constraint Id IN (1,2,3).
            if (!ids.Any()) return new TEntity[0];
            return ConstrainedGet($"Id IN ({string.Join(",", ids)})");
        }
    }
}
