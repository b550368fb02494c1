namespace ElneTia.Interfaces
{
    public interface IAppDataInitializationService
    {
        /// <summary>
        /// Prepares the application data that goes with the database file at the given path.
        /// </summary>
        void CheckAndInitialize(string containerFilePath);
    }
}
