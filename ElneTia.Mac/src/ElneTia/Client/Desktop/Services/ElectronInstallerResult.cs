namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// What launching the installer found.
    /// </summary>
    public class ElectronInstallerResult
    {
        public string InstallerFullName { get; set; }
    }
}
