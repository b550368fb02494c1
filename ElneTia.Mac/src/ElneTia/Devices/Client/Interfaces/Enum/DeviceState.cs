/*
 * Lists five device states, from searching through pairing and connecting to active.
 */
namespace ElneTia.Devices.Client.Interfaces.Enum
{
    public enum DeviceState
    {
        Search,
        Pairing,
        Connecting,
        Connected,
        Active
    }
}
