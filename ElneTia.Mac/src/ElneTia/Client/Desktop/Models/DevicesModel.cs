using ReactiveUI;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The devices the device search has found, shared by every screen that lists them.
    /// </summary>
    public class DevicesModel
    {
        public ReactiveList<DeviceModel> Devices { get; } = new ReactiveList<DeviceModel>();
    }
}
