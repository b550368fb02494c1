using System;
using System.Linq.Expressions;

namespace ElneTia.Domain.Client.SQLite
{
    /// <summary>
    /// Builds the ordering items a repository applies to its queries.
    /// </summary>
    public class OrderingFactory<T>
    {
        public OrderingItem<T> Ascending<TKey>(Expression<Func<T, TKey>> expression) =>
            new AscendingOrderingItem<T, TKey> { Expression = expression };

        public OrderingItem<T> Descending<TKey>(Expression<Func<T, TKey>> expression) =>
            new DescendingOrderingItem<T, TKey> { Expression = expression };
    }
}
