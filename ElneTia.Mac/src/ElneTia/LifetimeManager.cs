using System;
using System.Collections.Generic;
using ElneTia.Interfaces;

namespace ElneTia
{
    /// <summary>
    /// Holds disposables for the lifetime of its owner and disposes them, newest first, when the
    /// owner is disposed.
    /// </summary>
    public class LifetimeManager : ILifetimeManager, IDisposable
    {
        readonly List<IDisposable> _items = new List<IDisposable>();
        bool _disposed;

        public void Register(params IDisposable[] items)
        {
            if (_disposed)
            {
                // Anything registered after the owner went away is disposed at once.
                foreach (var item in items)
                    item?.Dispose();
                return;
            }

            foreach (var item in items)
            {
                if (item != null)
                    _items.Add(item);
            }
        }

        public void Deregister(IDisposable item, bool dispose = false)
        {
            _items.Remove(item);
            if (dispose)
                item?.Dispose();
        }

        public void Dispose()
        {
            if (_disposed)
                return;
            _disposed = true;

            var items = _items.ToArray();
            _items.Clear();
            for (var i = items.Length - 1; i >= 0; i--)
                items[i].Dispose();
        }
    }
}
