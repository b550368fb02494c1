namespace ElneTia.Adapter
{
    /// <summary>
    /// Turns the API's items of one kind into local entities.
    /// </summary>
    public interface ISyncAdapter<TEntity, TModel>
    {
        /// <summary>
        /// Where the API serves the kind, under api/v1/.
        /// </summary>
        string Resource { get; }

        /// <summary>
        /// Copies the item onto the entity, id included.
        /// </summary>
        void Update(TEntity entity, TModel model);
    }
}
