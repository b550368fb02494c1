namespace ElneTia.Domain.Client.SQLite
{
    /// <summary>
    /// A sort order for TEntity that the repository turns into an ordering item through its factory.
    /// </summary>
    public interface IOrderingInfo<TEntity>
    {
        TItem CreateItem<TItem>(OrderingFactory<TEntity> factory) where TItem : class;
    }
}
