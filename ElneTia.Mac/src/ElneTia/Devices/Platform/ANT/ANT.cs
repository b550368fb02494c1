/*
 * Declares an empty pending-devices tracker interface, plus classes that implement it and the ANT
 * interfaces without adding members.
 */
namespace ElneTia.Devices.Platform.ANT
{
    public interface IAntPendingDevicesTracker { }
    public class AntPendingDevicesTracker : IAntPendingDevicesTracker { }
    public class ANTCommandQueue : Interfaces.IANTCommandQueue { }
    public class AntChannelTracker : Interfaces.IAntChannelTracker { }
    public class AntConnector : Interfaces.IAntConnector { }
    public class AntConnectionQualityReporter { }
}
