/*
 * Ordering step that applies its inherited key-selector expression to a SQLite table query as an
 * ascending sort.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using SQLite;
using ElneTia.Interfaces.Core;

namespace ElneTia.Domain.Client.SQLite
{
    public class AscendingOrderingItem<T, TKey> : OrderingItem<T, TKey>
    {
        internal override TableQuery<T> Order(TableQuery<T> query) => query.OrderBy(Expression);
    }
}
