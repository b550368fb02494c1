using System.Collections.Generic;

namespace ElneTia.Devices.Client.Interfaces
{
    /// <summary>
    /// Picks one reading from the connected devices, by the hierarchy of device kinds.
    /// </summary>
    public interface IUpdateFilter<T> where T : struct
    {
        T? Select(IEnumerable<Device> connected);
    }
}
