using ReactiveUI;

namespace ElneTia.Client.Desktop.Models
{
    /// <summary>
    /// The estimated-power device: power worked out from speed for a trainer without a power
    /// meter.
    /// </summary>
    public class VirtualDeviceModel : DeviceModel
    {
        int? _power;

        public int? Power
        {
            get { return _power; }
            set { this.RaiseAndSetIfChanged(ref _power, value); }
        }
    }
}
