using System.Collections.Generic;

namespace ElneTia
{
    /// <summary>
    /// Hands out the registered services and view models.
    /// </summary>
    public interface IAccessor
    {
        T Get<T>() where T : class;

        IEnumerable<T> GetAll<T>() where T : class;
    }
}
