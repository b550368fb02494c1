/*
 * Client-side base for string-keyed entity repositories, passing the same repository and change
 * event handler lists from the accessor to the shared SQLite string-key base.
 */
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
    public class RepositoryString<TEntity> : ElneTia.SQLite.RepositoryString<TEntity> where TEntity : class, IEntity<string>, new()
    {
        /// <summary>
        /// The handler lists for repository events and for create, delete and save changes are
        /// resolved from the accessor before the base constructor runs.
        /// </summary>
        public RepositoryString(
            IAccessor accessor, 
            Container container,
            IUnitOfWork unitOfWork) 
            : base(
                accessor, 
                accessor.GetAll<IRepositoryEventHandler<TEntity>>(), 
                accessor.GetAll<IChangeEventHandler<TEntity, string, ICanCreate<TEntity>>>(), 
                accessor.GetAll<IChangeEventHandler<TEntity, string, ICanDelete<TEntity>>>(), 
                accessor.GetAll<IChangeEventHandler<TEntity, string, ICanSave<TEntity>>>(), 
                container,
                unitOfWork)
        {
        }

        /// <summary>
        /// Reports the same data system name as the int-keyed client base, so both key types give
        /// one name.
        /// </summary>
        public override string DataSystemName => "ElneTiaClient";
    }
}
