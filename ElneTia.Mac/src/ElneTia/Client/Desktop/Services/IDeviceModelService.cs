namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Keeps the shared devices model in step with the devices the search finds.
    /// </summary>
    public interface IDeviceModelService
    {
        void Initialize();
    }
}
