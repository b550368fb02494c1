/*
 * A class without members implements its namespace's empty connector interface.
 */
namespace ElneTia.Devices.HAL.Bluegiga
{
    public class DummyBluegigaHardwareConnector : Interfaces.IBluegigaHardwareConnector { }
}
