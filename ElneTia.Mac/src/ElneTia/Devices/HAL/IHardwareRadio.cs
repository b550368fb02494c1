using System.Collections.Generic;
using ElneTia.Devices.Client.Interfaces.Enum;

namespace ElneTia.Devices.HAL
{
    /// <summary>
    /// A radio (or port) the devices are reached through.
    /// </summary>
    public interface IHardwareRadio
    {
        NetworkType NetworkType { get; }

        bool IsAvailable { get; }

        /// <summary>
        /// One search sweep: the devices in range now.
        /// </summary>
        IEnumerable<IHardwareDevice> Search();
    }
}
