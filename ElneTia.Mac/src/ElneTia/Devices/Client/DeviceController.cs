/*
 * Drives devices through pairing, connecting and forgetting. Pair only queues a device that is in
 * Search, and each Updated event of the device service moves the queue one step. A Pairing device
 * tries to connect and goes to Connecting, or back to Search. On a later event a Connecting device
 * gets its stored settings, or new ones, and becomes Connected. CancelPairing and Forget
 * disconnect a device and return it to Search, and Forget also deletes its stored settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Domain;
using ElneTia.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// Pairing takes two readings: Pairing, then Connecting, then Connected, when the device is
    /// stored as paired.
    /// </summary>
    public class DeviceController : IDeviceController
    {
        readonly IDevicePersistence _devicePersistence;
        readonly List<Device> _pairing = new List<Device>();

        public DeviceController(IDeviceService deviceService, IDevicePersistence devicePersistence)
        {
            _devicePersistence = devicePersistence;
            // Pairing moves forward only on device service updates, one step per update.
            deviceService.Updated.Subscribe(_ => AdvancePairing());
        }

        public void Pair(Device device)
        {
            if (device.State != DeviceState.Search)
                return;

            device.State = DeviceState.Pairing;
            _pairing.Add(device);
        }

        public void Connect(Device device, PairedDevice settings)
        {
            device.Settings = settings;
            // Connects at once with the given settings, without going through the pairing queue.
            device.State = device.Hardware.Connect() ? DeviceState.Connected : DeviceState.Search;
        }

        public void CancelPairing(Device device)
        {
            // Only a device still in the pairing queue is disconnected; otherwise the call does
            // nothing.
            if (!_pairing.Remove(device))
                return;

            device.Hardware.Disconnect();
            device.State = DeviceState.Search;
        }

        public void Forget(Device device)
        {
            _pairing.Remove(device);
            device.Hardware.Disconnect();
            device.ClearReadings();
            if (device.Settings != null)
                _devicePersistence.Delete(device.Settings);
            device.Settings = null;
            device.State = DeviceState.Search;
        }

        public void SaveSettings(Device device)
        {
            if (device.Settings != null)
                _devicePersistence.Save(device.Settings);
        }

        void AdvancePairing()
        {
            // The loop runs over a copy so devices can be removed from the queue while it runs.
            foreach (var device in _pairing.ToArray())
            {
                if (device.State == DeviceState.Pairing)
                {
                    device.State = device.Hardware.Connect() ? DeviceState.Connecting : DeviceState.Search;
                    continue;
                }

                // A device that has left Pairing leaves the queue; only one in Connecting is
                // finished, and any other state is simply dropped.
                _pairing.Remove(device);
                if (device.State != DeviceState.Connecting)
                    continue;
                // Reuses stored settings with the same id, otherwise creates them with the
                // device's sensor type.
                device.Settings = _devicePersistence.GetAll().FirstOrDefault(p => p.Id == device.Id)
                    ?? _devicePersistence.Create(device.Id, p => p.SensorType = device.SensorType);
                device.State = DeviceState.Connected;
            }
        }
    }
}
