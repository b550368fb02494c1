using System.Threading.Tasks;

namespace ElneTia.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets a task run on without being awaited; its failure is written to the log.
        /// </summary>
        public static void DoNotAwait(this Task task)
        {
            task?.ContinueWith(t => TrackingLastFileLogger.Log(t.Exception?.ToString(), nameof(TaskExtensions), true),
                TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
