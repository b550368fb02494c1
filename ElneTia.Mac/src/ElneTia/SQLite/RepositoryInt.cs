using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Repository;
using ElneTia.Interfaces.Repository.EventHandler;

namespace ElneTia.SQLite
{
    /// <summary>
    /// A Repository for TEntities that use Int Id properties as their Ids.
    /// </summary>
    /// <typeparam name="TEntity">Consumers of this type will define their own Entity of a type that implements <see cref="IEntity{TKey}"/> where TKey is int.</typeparam>
    public abstract class RepositoryInt<TEntity> : Repository<TEntity, int>
        where TEntity : class, IEntity<int>, new()
    {
        protected RepositoryInt(
            IAccessor accessor,
            IEnumerable<IRepositoryEventHandler<TEntity>> eventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, int, ICanCreate<TEntity>>> createEventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, int, ICanDelete<TEntity>>> deleteEventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, int, ICanSave<TEntity>>> saveEventHandlers,
            Container container,
            IUnitOfWork unitOfWork)
            : base(accessor, eventHandlers, createEventHandlers, deleteEventHandlers, saveEventHandlers, container, unitOfWork)
        {
        }

        /// <summary>
        /// Id is read through the IEntity&lt;int&gt; getter, so TEntity needs only the interface
        /// contract for this predicate.
        /// </summary>
        protected override Expression<Func<TEntity, bool>> GetByIdPredicate(int id)
        {
            // Generates an expression like x => x.Id == id and hoists the id variable from the method to a instance constant
            var parameter = Expression.Parameter(typeof(TEntity), "x");
            // Each call builds a new tree; id 7 gives a constant anonymous object whose id
            // property reads 7, the same shape the C# compiler emits for a captured local.
            return Expression.Lambda<Func<TEntity, bool>>(
                Expression.Equal(
                    Expression.Property(parameter, typeof(IEntity<int>).GetMethod("get_Id")),
                    Expression.Property(Expression.Constant(new { id }), "id")
                ),
                parameter
            );
        }
    }
}
