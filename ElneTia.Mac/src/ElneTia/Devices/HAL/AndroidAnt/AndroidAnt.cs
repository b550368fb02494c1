/*
 * Declares an empty connector interface and two classes that implement connector interfaces
 * without members.
 */
namespace ElneTia.Devices.HAL.AndroidAnt
{
    public interface IAndroidAntHardwareConnector { }
    public class NullAndroidAntHardwareConnector : IAndroidAntHardwareConnector { }
    public class NullAndroidAntDeviceConnectorManager : ElneTia.Devices.Platform.AndroidAnt.IAndroidAntDeviceConnectorManager { }
}
