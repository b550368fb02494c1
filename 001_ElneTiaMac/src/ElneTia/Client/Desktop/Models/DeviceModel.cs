using ReactiveUI;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// A sensor or trainer the device search found or paired.
    /// </summary>
    public class DeviceModel : ReactiveObject
    {
        public string Id { get; set; }
    }
}
