/*
 * Declares empty device interfaces; FakeDualbandDetector implements IDualbandDetector without
 * adding members.
 */
namespace ElneTia.Devices.Client.Interfaces
{
    public interface IDeviceDiscoveryTracking { }
    public interface IDualbandDetector { }
    public class FakeDualbandDetector : IDualbandDetector { }
    public interface ISpeedSpikeFilter { }
    public interface IAntDeviceIdentityChangedListener { }
}
