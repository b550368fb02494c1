namespace ElneTia.Interfaces
{
    /// <summary>
    /// Keeps one live object per stored entity, without keeping entities alive.
    /// </summary>
    public interface IWeakEntityManager
    {
        void PurgeAll();
    }
}
