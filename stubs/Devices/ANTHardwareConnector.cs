// Stand-in for the ANT+ USB stick driver: the program's IANTHardwareConnector, compiled into the program.
using ElneTia.Devices.HAL.ANT.Interfaces;

namespace ElneTia.Devices.Mac
{
    public class ANTHardwareConnector : IANTHardwareConnector
    {
    }
}
