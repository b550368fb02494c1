namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// The device search the devices page shows.
    /// </summary>
    public interface IUserFacingDeviceDiscovery
    {
        void StartSearch();
    }
}
