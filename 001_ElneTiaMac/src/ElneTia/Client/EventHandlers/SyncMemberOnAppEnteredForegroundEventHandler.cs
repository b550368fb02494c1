using System;

namespace ElneTia.Client.EventHandlers
{
    /// <summary>
    /// Syncs the signed-in member when the app comes to the foreground.
    /// </summary>
    public class SyncMemberOnAppEnteredForegroundEventHandler
    {
        public void OnAppEnteredForeground()
        {
            throw new NotImplementedException();
        }
    }
}
