/*
 * Repository capability to save an entity, then commit or roll back that save.
 */
namespace ElneTia.Interfaces.Repository
{
    public interface ICanSave<TEntity> : IRepository<TEntity>
    {
        void Save(TEntity entity);

        void CommitSave(TEntity entity);

        void RollbackSave(TEntity entity);
    }
}
