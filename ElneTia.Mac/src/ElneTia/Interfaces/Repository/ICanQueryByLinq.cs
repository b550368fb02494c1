/*
 * Capability that exposes entities as an IQueryable for LINQ queries.
 */
using System.Linq;

namespace ElneTia.Interfaces.Repository
{
    public interface ICanQueryByLinq<TEntity>
    {
        IQueryable<TEntity> Query();
    }
}
