using System.Linq;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// Collects the changes made through the repositories and writes them in one transaction.
    /// </summary>
    public interface IUnitOfWork
    {
        IQueryable<T> Query<T>() where T : class;

        void Commit();
    }
}
