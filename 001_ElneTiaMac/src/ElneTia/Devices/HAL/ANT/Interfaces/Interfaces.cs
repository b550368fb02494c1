namespace ElneTia.Devices.HAL.ANT.Interfaces
{
    public interface IANTHardwareConnector { }
}
