/*
 * Declares three empty ANT interfaces that the platform classes implement.
 */
namespace ElneTia.Devices.Platform.ANT.Interfaces
{
    public interface IANTCommandQueue { }
    public interface IAntChannelTracker { }
    public interface IAntConnector { }
}
