/*
 * Exposes ReactiveUI's main-thread scheduler through ISchedulerProvider.
 */
using System.Reactive.Concurrency;
using ElneTia.Client.Interfaces;
using ReactiveUI;

namespace ElneTia.Client.Services
{
    public class SchedulerProvider : ISchedulerProvider
    {
        public IScheduler MainThread => RxApp.MainThreadScheduler;
    }
}
