/*
 * Once started, sweeps the Bluetooth, ANT and serial radios after every device-service update.
 * Each device a sweep returns is handed to the device service's Add.
 */
using System;
using System.Linq;
using ElneTia.Devices.Client.Interfaces;
using ElneTia.Devices.HAL;
using ElneTia.Devices.HAL.ANT.Interfaces;
using ElneTia.Devices.HAL.Bluetooth.Interfaces;
using ElneTia.Devices.Platform.CompuTrainer.Interfaces;

namespace ElneTia.Devices.Client
{
    /// <summary>
    /// Sweeps every radio after each reading and adds the devices not seen before.
    /// </summary>
    public class UserFacingDeviceDiscovery : IUserFacingDeviceDiscovery
    {
        readonly IDeviceService _deviceService;
        readonly IHardwareRadio[] _radios;
        IDisposable _search;

        public UserFacingDeviceDiscovery(IDeviceService deviceService, IBluetoothHardwareConnector bluetooth, IANTHardwareConnector ant, INativeCompuTrainerConnector serial)
        {
            _deviceService = deviceService;
            _radios = new IHardwareRadio[] { bluetooth, ant, serial };
        }

        public void StartSearch()
        {
            // The ?? makes repeated StartSearch calls reuse the first subscription instead of
            // subscribing again.
            _search = _search ?? _deviceService.Updated.Subscribe(_ =>
            {
                // Every hardware device a sweep returns is wrapped in a new Device, so devices
                // already known are not filtered out here; Add receives them all.
                foreach (var hardware in _radios.SelectMany(r => r.Search()))
                    _deviceService.Add(new Device(hardware));
            });
        }
    }
}
