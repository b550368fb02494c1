namespace ElneTia.Client.Interfaces
{
    /// <summary>
    /// Opens the service's web pages.
    /// </summary>
    public interface IUrlService
    {
        void OpenHelpCenter();
    }
}
