/*
 * Puts a TinyIoC container behind IAccessor. Get resolves one registration of T and GetAll
 * resolves every registration of T, each passed straight to the container.
 */
using System;
using System.Collections.Generic;
using TinyIoC;

namespace ElneTia.Interfaces.ImplementationUtil
{
    /// <summary>
    /// Hands out what the container has registered.
    /// </summary>
    public class Accessor : IAccessor
    {
        private readonly TinyIoCContainer _container;

        public Accessor(TinyIoCContainer container)
        {
            // A null container is rejected here, so later lookups cannot fail on it.
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        public T Get<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        public IEnumerable<T> GetAll<T>() where T : class
        {
            return _container.ResolveAll<T>();
        }
    }
}
