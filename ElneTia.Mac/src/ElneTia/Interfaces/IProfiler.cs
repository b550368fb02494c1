using System;

namespace ElneTia.Interfaces
{
    public interface IProfiler
    {
        /// <summary>
        /// Times the named step until the returned object is disposed.
        /// </summary>
        IDisposable Step(string name);
    }
}
