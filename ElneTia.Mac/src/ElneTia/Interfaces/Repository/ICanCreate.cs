/*
 * Repository capability for creating entities from an argument dictionary, optionally with an
 * initializer, and for committing or rolling back each creation.
 */
using System;
using System.Collections.Generic;

namespace ElneTia.Interfaces.Repository
{
    public interface ICanCreate<TEntity> : IRepository<TEntity>
    {
        TEntity Create(Action<TEntity> initialization, IDictionary<string, object> args);

        TEntity Create(IDictionary<string, object> args);

        void CommitCreate(TEntity entity);

        void RollbackCreate(TEntity entity);
    }
}
