namespace ElneTia.Interfaces.Repository.EventHandler
{
    /// <summary>
    /// Takes part in one kind of change (TChange is ICanCreate, ICanSave or ICanDelete of TEntity).
    /// </summary>
    public interface IChangeEventHandler<TEntity, TKey, TChange> where TEntity : IEntity<TKey>
    {
        /// <summary>
        /// Runs inside the transaction, just before the change is written.
        /// </summary>
        void Performing(TEntity entity);

        /// <summary>
        /// Runs after the transaction holding the change has committed.
        /// </summary>
        void Committed(TEntity entity);
    }
}
