/*
 * Declares an empty hardware connector interface with no members.
 */
namespace ElneTia.Devices.HAL.Bluegiga.Interfaces
{
    public interface IBluegigaHardwareConnector { }
}
