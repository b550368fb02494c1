using System;

namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// Finds, pairs and reads the member's devices.
    /// </summary>
    public interface IDeviceService : IDisposable
    {
    }
}
