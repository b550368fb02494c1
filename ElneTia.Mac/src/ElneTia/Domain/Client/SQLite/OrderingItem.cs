/*
 * Typed ordering step holding the key-selector expression that the ascending and descending
 * subclasses apply to the SQLite query.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using SQLite;
using ElneTia.Interfaces.Core;

namespace ElneTia.Domain.Client.SQLite
{
    public abstract class OrderingItem<T, TKey> : OrderingItem<T>
    {
        public Expression<Func<T, TKey>> Expression { get; set; }
    }
}
