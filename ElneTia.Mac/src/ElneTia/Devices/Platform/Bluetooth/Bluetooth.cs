/*
 * Declares the empty factory interface that the Bluetooth device classes implement.
 */
namespace ElneTia.Devices.Platform.Bluetooth
{
    public interface IBluetoothDeviceFactory { }
}
