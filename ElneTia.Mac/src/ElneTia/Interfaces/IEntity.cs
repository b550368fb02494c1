namespace ElneTia.Interfaces
{
    /// <summary>
    /// A stored entity, identified by its Id.
    /// </summary>
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }
}
