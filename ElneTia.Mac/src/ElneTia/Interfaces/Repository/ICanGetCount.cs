/*
 * Repository capability that returns a count of entities of the type.
 */
namespace ElneTia.Interfaces.Repository
{
    public interface ICanGetCount<TEntity>
    {
        int GetCount();
    }
}
