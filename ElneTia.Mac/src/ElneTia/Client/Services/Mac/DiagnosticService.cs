/*
 * Logs the process's memory and thread counts on a timer that starts with the first call to
 * StartStatLogging. The timer callback runs LogStats, which reads the current process and writes
 * one line through a writer tagged with this class's type.
 */
using System;
using System.Diagnostics;
using System.Threading;
using ElneTia.Client.Interfaces;
using ElneTia.Interfaces;

namespace ElneTia.Client.Services.Mac
{
    /// <summary>
    /// Writes the process's memory and thread figures to the log at start and every ten minutes.
    /// </summary>
    public class DiagnosticService : IDiagnosticService
    {
        private static readonly TimeSpan Interval = TimeSpan.FromMinutes(10);
        private readonly FileLogWriter _logWriter;
        private Timer _timer;

        public DiagnosticService(IFileLogger fileLogger)
        {
            _logWriter = new FileLogWriter(fileLogger, GetType());
        }

        public void StartStatLogging()
        {
            // Only the first call creates the timer, so later calls keep its schedule. A due time
            // of zero logs once at once, then every Interval. The field keeps the timer referenced
            // so it is not collected.
            _timer = _timer ?? new Timer(_ => LogStats(), null, TimeSpan.Zero, Interval);
        }

        private void LogStats()
        {
            using (var process = Process.GetCurrentProcess())
            {
                // Integer division truncates to whole megabytes, so 157,286,399 bytes logs as 149
                // MB. GetTotalMemory(false) reads the heap size without forcing a collection.
                _logWriter.WriteLine($"Working set: {process.WorkingSet64 / 1024 / 1024} MB; managed heap: {GC.GetTotalMemory(false) / 1024 / 1024} MB; threads: {process.Threads.Count}");
            }
        }
    }
}
