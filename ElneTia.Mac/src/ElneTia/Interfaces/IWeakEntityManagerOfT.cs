namespace ElneTia.Interfaces
{
    public interface IWeakEntityManager<T> : IWeakEntityManager
    {
        /// <summary>
        /// Returns the live object with the entity's Id, or keeps the given one when there is none.
        /// </summary>
        T Ensure(T entity);
    }
}
