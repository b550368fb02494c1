namespace ElneTia.Interfaces.Repository.EventHandler
{
    /// <summary>
    /// A handler attached to every repository of TEntity.
    /// </summary>
    public interface IRepositoryEventHandler<TEntity>
    {
    }
}
