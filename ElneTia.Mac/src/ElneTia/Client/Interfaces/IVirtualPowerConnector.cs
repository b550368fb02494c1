/*
 * Declares one call that starts discovery of virtual power devices.
 */
namespace ElneTia.Client.Interfaces
{
    public interface IVirtualPowerConnector
    {
        void StartVirtualPowerDeviceDiscovery();
    }
}
