using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using ElneTia.Interfaces;

namespace ElneTia
{
    /// <summary>
    /// Times named steps; disposing what Watch returns writes the elapsed time to the log.
    /// </summary>
    public class Profiler : IProfiler
    {
        public static IDisposable Watch([CallerMemberName] string name = null)
        {
            var stopwatch = Stopwatch.StartNew();
            return new DelegateDisposable(() =>
                TrackingLastFileLogger.Log($"{name}: {stopwatch.ElapsedMilliseconds} ms", nameof(Profiler)));
        }

        public IDisposable Step(string name)
        {
            return Watch(name);
        }
    }
}
