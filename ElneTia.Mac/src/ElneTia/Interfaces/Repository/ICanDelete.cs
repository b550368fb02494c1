/*
 * Repository capability to delete an entity, then commit or roll back that deletion.
 */
namespace ElneTia.Interfaces.Repository
{
    public interface ICanDelete<TEntity> : IRepository<TEntity>
    {
        void Delete(TEntity entity);

        void CommitDelete(TEntity entity);

        void RollbackDelete(TEntity entity);
    }
}
