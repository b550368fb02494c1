using ElneTia.Client.Domain;

namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// Pairs, connects and forgets devices, and keeps their settings.
    /// </summary>
    public interface IDeviceController
    {
        void Pair(Device device);

        /// <summary>
        /// Connects a device paired before with its stored settings.
        /// </summary>
        void Connect(Device device, PairedDevice settings);

        void CancelPairing(Device device);

        void Forget(Device device);

        /// <summary>
        /// Stores the device's changed settings.
        /// </summary>
        void SaveSettings(Device device);
    }
}
