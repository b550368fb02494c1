using ElneTia.Interfaces;

namespace ElneTia
{
    /// <summary>
    /// A file logger that remembers the one created last, for code that has no logger handed to it.
    /// </summary>
    public abstract class TrackingLastFileLogger : IFileLogger
    {
        protected TrackingLastFileLogger()
        {
            LastInstance = this;
        }

        public static TrackingLastFileLogger LastInstance { get; private set; }

        public abstract void WriteLine(string message, string source);

        /// <summary>
        /// Writes through the last logger; before one exists the line is dropped.
        /// </summary>
        public static void Log(string message, string source, bool isError = false)
        {
            LastInstance?.WriteLine(isError ? "ERROR: " + message : message, source);
        }
    }
}
