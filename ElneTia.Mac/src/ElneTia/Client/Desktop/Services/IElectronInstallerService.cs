namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Hands the app over to the installer of its successor.
    /// </summary>
    public interface IElectronInstallerService
    {
        void LaunchInstallerIfExists(string installerFullName);
    }
}
