/*
 * The Bluetooth radio, adding nothing to IHardwareRadio's search and availability.
 */
namespace ElneTia.Devices.HAL.Bluetooth.Interfaces
{
    public interface IBluetoothHardwareConnector : IHardwareRadio { }
}
