/*
 * Lists the three networks that radios and hardware devices report.
 */
namespace ElneTia.Devices.Client.Interfaces.Enum
{
    public enum NetworkType
    {
        ANT,
        Bluetooth,
        BluetoothLE
    }
}
