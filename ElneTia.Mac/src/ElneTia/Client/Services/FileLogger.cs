using System;
using System.IO;
using ElneTia.Interfaces;
using ElneTia.Interfaces.Enum;
using ElneTia.NonPortable.Extensions;

namespace ElneTia.Client.Services
{
    /// <summary>
    /// Appends timestamped lines to the log file in the application data folder.
    /// </summary>
    public class FileLogger : TrackingLastFileLogger
    {
        private readonly object _syncRoot = new object();
        private string _path;

        public void Initialize(ISystemInfoProvider systemInfoProvider)
        {
            if (systemInfoProvider == null) throw new ArgumentNullException(nameof(systemInfoProvider));

            var folder = Path.Combine(SpecialFolder.ApplicationData.ToContainer(), "Logs");
            Directory.CreateDirectory(folder);
            _path = Path.Combine(folder, "ElneTia.log");
            WriteLine($"Starting {systemInfoProvider.DisplayableVersion}; {systemInfoProvider.Os}; {systemInfoProvider.Platform}", nameof(FileLogger));
        }

        /// <summary>
        /// The log written so far; null before Initialize or when there is no file yet.
        /// </summary>
        public string ReadAll()
        {
            lock (_syncRoot)
            {
                return _path == null || !File.Exists(_path) ? null : File.ReadAllText(_path);
            }
        }

        /// <summary>
        /// Lines written before Initialize are dropped.
        /// </summary>
        public override void WriteLine(string message, string source)
        {
            lock (_syncRoot)
            {
                if (_path == null) return;
                File.AppendAllText(_path, $"{DateTimeOffset.Now:yyyy-MM-dd HH:mm:ss.fff zzz} [{source}] {message}{Environment.NewLine}");
            }
        }
    }
}
