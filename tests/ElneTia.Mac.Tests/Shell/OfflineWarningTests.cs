/*
 * Checks that the shell's offline flag and the two-part warning text follow the API server.
 * Stopping the server raises both, and starting it again on the same address clears them. Each
 * step is polled, because connectivity is probed in the background.
 */
using System;
using System.Threading;
using ElneTia.Mac.Tests.Regions;
using Xunit;

namespace ElneTia.Mac.Tests.Shell
{
    /// <summary>
    /// Job 3: "Warning: No Internet Connection" shows while the API server can't be reached and goes away
    /// when it answers again.
    /// </summary>
    [Collection(nameof(RegionHost))]
    public class OfflineWarningTests
    {
        private readonly ShellHost _host = ShellHost.Instance;

        /// <summary>
        /// Both parts must be found as visible views, because Find returns null when no unhidden
        /// view carries that exact text.
        /// </summary>
        private bool Warned => _host.Find("Warning:") != null && _host.Find("No Internet Connection") != null;

        /// <summary>
        /// Polls every 50 ms for up to 10 seconds, then asserts the condition once more.
        /// </summary>
        private static void Within(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            while (!condition() && DateTime.UtcNow < end)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void The_warning_follows_the_server()
        {
            // Kept so that the restart reuses the address the host's HTTP client was built with.
            var url = _host.Server.Url;
            Within(() => !_host.Shell.IsInternetUnavailable && !Warned);

            _host.Server.Dispose();
            // Offline also requires the main view's own warning flag.
            Within(() => _host.Shell.IsInternetUnavailable && Warned && _host.Main.View.ShowNoInternetWarning);

            _host.Server = ApiServer.ApiHost.Start(url);
            Within(() => !_host.Shell.IsInternetUnavailable && !Warned);
        }
    }
}
