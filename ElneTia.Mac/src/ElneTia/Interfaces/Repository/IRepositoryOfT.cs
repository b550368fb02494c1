/*
 * Typed repository marker that adds the entity type to the untyped IRepository contract.
 */
namespace ElneTia.Interfaces.Repository
{
    public interface IRepository<TEntity> : IRepository
    {
    }
}
