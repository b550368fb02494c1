using System;
using System.Collections.Generic;
using System.Linq;

namespace ElneTia.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items other than the one given (compared with the default equality).
        /// </summary>
        public static IEnumerable<T> Exclude<T>(this IEnumerable<T> items, T item)
        {
            return items.Where(x => !EqualityComparer<T>.Default.Equals(x, item));
        }

        /// <summary>
        /// Runs the action on each item in turn.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
                action(item);
        }
    }
}
