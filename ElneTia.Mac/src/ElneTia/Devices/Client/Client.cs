/*
 * Two device-client types with empty bodies, each declared as implementing its interface.
 */
using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client
{
    public class DeviceDiscoveryTracking : IDeviceDiscoveryTracking { }
    public class SpeedSpikeFilter : ISpeedSpikeFilter { }
}
