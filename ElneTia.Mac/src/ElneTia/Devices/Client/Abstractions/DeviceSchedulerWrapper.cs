using System.Reactive.Concurrency;
using ReactiveUI;
using ElneTia.Devices.Client.Interfaces;

namespace ElneTia.Devices.Client.Abstractions
{
    /// <summary>
    /// The scheduler the device code runs its timed work on: the given one, or else the main thread.
    /// </summary>
    public class DeviceSchedulerWrapper : IDeviceScheduler
    {
        readonly IScheduler _scheduler;

        public DeviceSchedulerWrapper(IScheduler scheduler = null)
        {
            _scheduler = scheduler;
        }

        public IScheduler Scheduler => _scheduler ?? RxApp.MainThreadScheduler;

        public static DeviceSchedulerWrapper Create()
        {
            return new DeviceSchedulerWrapper();
        }
    }
}
