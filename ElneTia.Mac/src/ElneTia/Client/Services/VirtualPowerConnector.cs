/*
 * Adds and removes one virtual power device in the shown device list, recomputing its watts on
 * each device-service update once discovery has started. It needs both a trainer chosen in
 * IVirtualPowerDiscovery and a connected speed sensor; otherwise the device is cleared and taken
 * out of the list.
 */
using System;
using System.Linq;
using ElneTia.Client.Desktop.Models;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// While estimated power is on and a speed sensor is connected, shows the estimated-power
    /// device among the devices, its watts worked out from the sensor's speed.
    /// </summary>
    public class VirtualPowerConnector : IVirtualPowerConnector
    {
        readonly IVirtualPowerDiscovery _discovery;
        readonly IDeviceService _deviceService;
        readonly DevicesModel _devicesModel;
        readonly VirtualDeviceModel _virtualDevice;
        IDisposable _updates;

        public VirtualPowerConnector(IVirtualPowerDiscovery discovery, IDeviceService deviceService, DevicesModel devicesModel, VirtualDeviceModel virtualDevice)
        {
            _discovery = discovery;
            _deviceService = deviceService;
            _devicesModel = devicesModel;
            _virtualDevice = virtualDevice;
            // Gives the virtual device the same id under which discovery stores the chosen
            // trainer.
            _virtualDevice.Id = VirtualPowerDiscovery.VirtualPowerId;
        }

        public void StartVirtualPowerDeviceDiscovery()
        {
            // Subscribes only on the first call; later calls keep the existing subscription.
            _updates = _updates ?? _deviceService.Updated.Subscribe(_ => Update());
        }

        void Update()
        {
            var trainer = _discovery.SelectedTrainer;
            // Takes the first connected non-trainer that provides speed and currently has a speed
            // value.
            var sensor = _deviceService.Devices.FirstOrDefault(d => d.IsConnected && !d.IsTrainer && d.ProvidesSpeed && d.Speed.HasValue);
            // Losing either the trainer choice or the sensor removes the device and clears its
            // power.
            if (trainer == null || sensor == null)
            {
                _virtualDevice.Power = null;
                _devicesModel.Devices.Remove(_virtualDevice);
                return;
            }

            // The trainer's power curve at the sensor's speed, rounded to whole watts: 187.6
            // becomes 188.
            _virtualDevice.Power = (int)Math.Round(trainer.PowerAt(sensor.Speed.Value));
            // The membership check keeps the device from being added twice on repeated updates.
            if (!_devicesModel.Devices.Contains(_virtualDevice))
                _devicesModel.Devices.Add(_virtualDevice);
        }
    }
}
