using System;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.EventHandlers
{
    /// <summary>
    /// Syncs the signed-in member when the app comes to the foreground.
    /// </summary>
    public class SyncMemberOnAppEnteredForegroundEventHandler
    {
        private readonly IAccessor _accessor;

        public SyncMemberOnAppEnteredForegroundEventHandler(IAccessor accessor)
        {
            _accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
        }

        /// <summary>
        /// Starts the sync and returns; a failure is only logged, the next activation tries again.
        /// </summary>
        public void OnAppEnteredForeground()
        {
            if (_accessor.Get<IMemberService>().CurrentMember == null)
            {
                return;
            }
            _accessor.Get<ISynchronizationService>().SynchronizeAsync().ContinueWith(
                t => _accessor.Get<IFileLogger>().WriteLine($"Sync on entering the foreground failed: {t.Exception}", GetType().Name),
                System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
        }
    }
}
