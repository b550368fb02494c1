// Stand-in for the Bluetooth radio: the program's IBluetoothHardwareConnector, compiled into the program.
using ElneTia.Devices.HAL.Bluetooth.Interfaces;

namespace ElneTia.Devices.iOS.Bluetooth
{
    public class BluetoothHardwareConnector : IBluetoothHardwareConnector
    {
    }
}
