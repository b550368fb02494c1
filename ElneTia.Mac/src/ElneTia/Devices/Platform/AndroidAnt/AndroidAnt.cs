/*
 * Declares the empty connector manager interface that a HAL class implements.
 */
namespace ElneTia.Devices.Platform.AndroidAnt
{
    public interface IAndroidAntDeviceConnectorManager { }
}
