namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// Starts the device layer: the readings, the search and the reconnecting of paired devices.
    /// </summary>
    public interface IDeviceLifecycleController
    {
        void Start();
    }
}
