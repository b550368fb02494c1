using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ElneTia.Interfaces;

namespace ElneTia.Client
{
    /// <summary>
    /// Counts, per type, the objects that registered themselves in their constructor and are
    /// still alive, to spot views and controllers that are never released.
    /// </summary>
    public static class Memory
    {
        static readonly object _lock = new object();
        static readonly ConditionalWeakTable<object, Tracked> _tracked = new ConditionalWeakTable<object, Tracked>();
        static readonly Dictionary<Type, int> _counts = new Dictionary<Type, int>();

        public static IAccessor Accessor { get; set; }

        public static void AddRef(object instance)
        {
            var type = instance.GetType();
            lock (_lock)
            {
                // An object counts once, however many base constructors register it.
                if (_tracked.TryGetValue(instance, out _))
                    return;
                _tracked.Add(instance, new Tracked(type));
                _counts.TryGetValue(type, out var count);
                _counts[type] = count + 1;
            }
        }

        static void Release(Type type)
        {
            lock (_lock)
            {
                if (_counts.TryGetValue(type, out var count))
                    _counts[type] = count - 1;
            }
        }

        /// <summary>
        /// Lives exactly as long as the object it was attached to; its finalizer takes the
        /// object off the count.
        /// </summary>
        sealed class Tracked
        {
            readonly Type _type;

            public Tracked(Type type)
            {
                _type = type;
            }

            ~Tracked()
            {
                Release(_type);
            }
        }
    }
}
