/*
 * Repository capability to look up a single entity by its key value.
 */
namespace ElneTia.Interfaces.Repository
{
    public interface ICanGetById<TEntity, TKey>
    {
        TEntity GetById(TKey id);
    }
}
