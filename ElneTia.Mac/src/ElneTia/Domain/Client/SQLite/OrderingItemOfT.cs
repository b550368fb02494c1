using SQLite;

namespace ElneTia.Domain.Client.SQLite
{
    /// <summary>
    /// One ORDER BY step applied to a table query.
    /// </summary>
    public abstract class OrderingItem<T>
    {
        internal abstract TableQuery<T> Order(TableQuery<T> query);
    }
}
