using System;
using ElneTia.Interfaces;

namespace ElneTia.Extensions
{
    public static class DisposableExtensions
    {
        /// <summary>
        /// Hands the item to the manager, which disposes it when the manager goes away.
        /// </summary>
        public static T RegisterWith<T>(this T item, ILifetimeManager manager) where T : IDisposable
        {
            manager.Register(item);
            return item;
        }

        public static void DeregisterWith<T>(this T item, ILifetimeManager manager, bool dispose = false) where T : IDisposable
        {
            manager.Deregister(item, dispose);
        }
    }
}
