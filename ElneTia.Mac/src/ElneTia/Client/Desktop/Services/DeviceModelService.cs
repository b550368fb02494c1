/*
 * Subscribes to the device service's DeviceFound stream and adds a factory-made model to the
 * shared DevicesModel for each device found.
 */
using System;
using ElneTia.Client.Desktop.Interfaces;
using ElneTia.Client.Desktop.Models;
using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Client.Desktop.Services
{
    public class DeviceModelService : IDeviceModelService
    {
        readonly IDeviceService _deviceService;
        readonly IPhysicalDeviceModelFactory _factory;
        readonly DevicesModel _devicesModel;
        IDisposable _found;

        public DeviceModelService(IDeviceService deviceService, IPhysicalDeviceModelFactory factory, DevicesModel devicesModel)
        {
            _deviceService = deviceService;
            _factory = factory;
            _devicesModel = devicesModel;
        }

        public void Initialize()
        {
            // The ?? stops repeated Initialize calls from subscribing again, so a device is not
            // added twice for one find.
            _found = _found ?? _deviceService.DeviceFound.Subscribe(device => _devicesModel.Devices.Add(_factory.Create(device)));
        }
    }
}
