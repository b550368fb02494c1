/*
 * Connects stored paired devices as they become visible. Start builds a waiting list of paired
 * devices, leaving out the virtual power device, connects any already visible, then subscribes to
 * newly found ones. Each device leaves the list when it is connected, so it connects at most once.
 * IsSearchingForTrainer stays true while an electronic trainer remains on the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReactiveUI;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Connects each paired device when the search finds it.
    /// </summary>
    public class DeviceAutoconnector : ReactiveObject, IDeviceAutoconnector
    {
        readonly IDeviceService _deviceService;
        readonly IDeviceController _deviceController;
        readonly IDevicePersistence _devicePersistence;
        /// <summary>
        /// Null until Start runs; CancelTrainerSearch and Connect rely on Start having created it.
        /// </summary>
        List<PairedDevice> _waiting;
        bool _isSearchingForTrainer;

        public DeviceAutoconnector(IDeviceService deviceService, IDeviceController deviceController, IDevicePersistence devicePersistence)
        {
            _deviceService = deviceService;
            _deviceController = deviceController;
            _devicePersistence = devicePersistence;
        }

        public bool IsSearchingForTrainer { get { return _isSearchingForTrainer; } private set { this.RaiseAndSetIfChanged(ref _isSearchingForTrainer, value); } }

        public void Start()
        {
            // A second Start returns here, so the list is not rebuilt and DeviceFound is not
            // subscribed twice.
            if (_waiting != null)
                return;

            _waiting = _devicePersistence.GetAll().Where(p => p.Id != VirtualPowerDiscovery.VirtualPowerId).ToList();
            IsSearchingForTrainer = _waiting.Any(p => p.SensorType == SensorType.ElectronicTrainer);
            // Devices seen before Start are connected from the current list; DeviceFound covers
            // those found later.
            foreach (var device in _deviceService.Devices)
                Connect(device);
            _deviceService.DeviceFound.Subscribe(Connect);
        }

        public void CancelTrainerSearch()
        {
            _waiting.RemoveAll(p => p.SensorType == SensorType.ElectronicTrainer);
            IsSearchingForTrainer = false;
        }

        void Connect(Device device)
        {
            var settings = _waiting.FirstOrDefault(p => p.Id == device.Id);
            if (settings == null)
                return;

            // Removing before connecting means a device reported again is not connected a second
            // time. With a trainer and a heart-rate strap waiting, finding the strap leaves the
            // flag true, and finding the trainer then makes it false.
            _waiting.Remove(settings);
            _deviceController.Connect(device, settings);
            IsSearchingForTrainer = _waiting.Any(p => p.SensorType == SensorType.ElectronicTrainer);
        }
    }
}
