using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client.Abstractions
{
    /// <summary>
    /// The scheduler the device code runs its timed work on.
    /// </summary>
    public class DeviceSchedulerWrapper : IDeviceScheduler
    {
        public static DeviceSchedulerWrapper Create()
        {
            return new DeviceSchedulerWrapper();
        }
    }
}
