using System.Collections.Generic;

namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Models of one kind kept in memory for the views.
    /// </summary>
    public interface IModelCache<T>
    {
        IEnumerable<T> Data { get; }
    }
}
