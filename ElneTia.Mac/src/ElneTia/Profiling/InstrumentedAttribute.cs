using System;

namespace ElneTia.Profiling
{
    /// <summary>
    /// Marks a class whose work is timed by the profiler.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class InstrumentedAttribute : Attribute
    {
    }
}
