using System;

namespace ElneTia.Client.Desktop.Services
{
    /// <summary>
    /// Follows device connections and tells the member about them.
    /// </summary>
    public class DeviceConnectedService
    {
        public void Initialize()
        {
            throw new NotImplementedException();
        }
    }
}
