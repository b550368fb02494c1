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
    /// A Repository for TEntities that use String Id properties as their Ids.
    /// </summary>
    /// <typeparam name="TEntity">Consumers of this type will define their own Entity of a type that implements <see cref="IEntity{TKey}"/> where TKey is string.</typeparam>
    public abstract class RepositoryString<TEntity> : Repository<TEntity, string>
        where TEntity : class, IEntity<string>, new()
    {
        protected RepositoryString(
            IAccessor accessor,
            IEnumerable<IRepositoryEventHandler<TEntity>> eventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, string, ICanCreate<TEntity>>> createEventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, string, ICanDelete<TEntity>>> deleteEventHandlers,
            IEnumerable<IChangeEventHandler<TEntity, string, ICanSave<TEntity>>> saveEventHandlers,
            Container container,
            IUnitOfWork unitOfWork)
            : base(accessor, eventHandlers, createEventHandlers, deleteEventHandlers, saveEventHandlers, container, unitOfWork)
        {
        }

        /// <summary>
        /// Id is read through the IEntity&lt;string&gt; getter, so TEntity needs only the interface
        /// contract for this predicate.
        /// </summary>
        protected override Expression<Func<TEntity, bool>> GetByIdPredicate(string id)
        {
            // Generates an expression like x => x.Id == id and hoists the id variable from the method to a instance constant
            var parameter = Expression.Parameter(typeof(TEntity), "x");
            // Equal on two string operands uses the string equality operator. Each call builds a
            // new tree whose constant anonymous object holds the given id.
            return Expression.Lambda<Func<TEntity, bool>>(
                Expression.Equal(
                    Expression.Property(parameter, typeof(IEntity<string>).GetMethod("get_Id")),
                    Expression.Property(Expression.Constant(new { id }), "id")
                ),
                parameter
            );
        }
    }
}
