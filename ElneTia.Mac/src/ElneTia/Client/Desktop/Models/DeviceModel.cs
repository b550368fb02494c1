using ReactiveUI;
using ElneTia.Devices.Client;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A sensor or trainer the device search found or paired.
    /// </summary>
    public class DeviceModel : ReactiveObject
    {
        public string Id { get; set; }

        /// <summary>
        /// The device-layer device; null for the estimated-power device.
        /// </summary>
        public Device Device { get; set; }
    }
}
