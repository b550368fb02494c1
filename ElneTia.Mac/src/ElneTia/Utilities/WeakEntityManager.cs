using System;
using System.Collections.Generic;
using ElneTia.Interfaces;

namespace ElneTia.Utilities
{
    /// <summary>
    /// Maps each Id to a weak reference to its live entity, so every read of a row that is still in
    /// use returns that same object.
    /// </summary>
    public class WeakEntityManager<T, TKey> : IWeakEntityManager<T> where T : class, IEntity<TKey>
    {
        private readonly Dictionary<TKey, WeakReference<T>> _entities = new Dictionary<TKey, WeakReference<T>>();

        public T Ensure(T entity)
        {
            lock (_entities)
            {
                if (_entities.TryGetValue(entity.Id, out var reference) && reference.TryGetTarget(out var live))
                {
                    return live;
                }

                _entities[entity.Id] = new WeakReference<T>(entity);
                return entity;
            }
        }

        public void PurgeAll()
        {
            lock (_entities)
            {
                _entities.Clear();
            }
        }
    }
}
