/*
 * Declares a factory that wraps a device-layer device in a DeviceModel.
 */
namespace ElneTia.Client.Desktop.Interfaces
{
    public interface IPhysicalDeviceModelFactory
    {
        Models.DeviceModel Create(ElneTia.Devices.Client.Device device);
    }
}
