namespace ElneTia.Devices.Client.Interfaces
{
    public interface IDeviceDiscoveryTracking { }
    public interface IUserFacingDeviceDiscovery { }
    public interface IDualbandDetector { }
    public class FakeDualbandDetector : IDualbandDetector { }
    public interface IDeviceController { }
    public interface IDeviceLifecycleController { }
    public interface IPowerMatchHelper { }
    public interface ISpeedSpikeFilter { }
    public interface ICadenceUpdateFilter { }
    public interface IHeartRateUpdateFilter { }
    public interface ISpeedUpdateFilter { }
    public interface IPowerUpdateFilter { }
    public interface IDeviceScheduler { }
    public interface IAntDeviceIdentityChangedListener { }
    public interface IDeviceServiceStateHandler { }
}
