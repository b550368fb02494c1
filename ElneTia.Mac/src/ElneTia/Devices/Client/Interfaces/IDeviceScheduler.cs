/*
 * Exposes the Reactive Extensions scheduler that device updates are raised on.
 */
using System.Reactive.Concurrency;

namespace ElneTia.Devices.Client.Interfaces
{
    public interface IDeviceScheduler
    {
        IScheduler Scheduler { get; }
    }
}
