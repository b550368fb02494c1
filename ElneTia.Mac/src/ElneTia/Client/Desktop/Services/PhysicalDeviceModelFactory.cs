/*
 * Wraps a found device in a new DeviceModel that keeps the device and copies its Id.
 */
using ElneTia.Client.Desktop.Interfaces;
using ElneTia.Client.Desktop.Models;
using ElneTia.Devices.Client;

namespace ElneTia.Client.Desktop.Services
{
    public class PhysicalDeviceModelFactory : IPhysicalDeviceModelFactory
    {
        public DeviceModel Create(Device device) => new DeviceModel { Id = device.Id, Device = device };
    }
}
