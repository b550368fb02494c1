namespace ElneTia.Devices.HAL.ANT.Interfaces
{
    public interface IANTHardwareConnector : IHardwareRadio
    {
        /// <summary>
        /// Whether the stick found is of the first generation, which is not supported.
        /// </summary>
        bool IsUsbOneStick { get; }
    }
}
