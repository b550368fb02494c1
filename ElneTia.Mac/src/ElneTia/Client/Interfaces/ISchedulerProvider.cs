using System.Reactive.Concurrency;

namespace ElneTia.Client.Interfaces
{
    public interface ISchedulerProvider
    {
        /// <summary>
        /// The clock a ride is played on.
        /// </summary>
        IScheduler MainThread { get; }
    }
}
