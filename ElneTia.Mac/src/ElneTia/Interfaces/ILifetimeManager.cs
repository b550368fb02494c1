using System;

namespace ElneTia.Interfaces
{
    /// <summary>
    /// Something that disposes the items registered with it when it goes away.
    /// </summary>
    public interface ILifetimeManager
    {
        void Register(params IDisposable[] items);

        void Deregister(IDisposable item, bool dispose = false);
    }
}
