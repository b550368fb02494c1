namespace ElneTia.Interfaces.Repository
{
    public interface IRepository
    {
        string DataSystemName { get; }

        bool IsAsync { get; }

        /// <summary>
        /// Writes the changes queued since the last call; the unit of work calls this inside its transaction.
        /// </summary>
        void SaveChanges();
    }
}
