/*
 * Sends native SQLite error log messages to a file logger, and sets SQLite to serialized mode when
 * the class is first used.
 */
using System;
using System.Runtime.InteropServices;
using SQLite;
using ElneTia.Interfaces;

namespace ElneTia.SQLite
{
    public static class SqliteLogging
    {
        private static FileLogWriter _logger;
        /// <summary>
        /// Kept in a static field so the delegate handed to native code stays alive.
        /// </summary>
        private static readonly SQLite3.ErrorCallbackFunc CallbackFunc = new SQLite3.ErrorCallbackFunc(ErrorCallback);

        static SqliteLogging()
        {
            // SQLite takes configuration only while shut down, so it is shut down before Config
            // and restarted after.
            SQLite3.Shutdown();
            SQLite3.Config(SQLite3.ConfigOption.Serialized);
            SQLite3.Config_Log(SQLite3.ConfigOption.Log, CallbackFunc, IntPtr.Zero);
            SQLite3.Initialize();
        }

        public static void Initialize(IFileLogger logger)
        {
            _logger = new FileLogWriter(logger, nameof(SqliteLogging));
        }

        static void ErrorCallback(nint n, int errorCode, nint msg)
        {
            try
            {
                // Messages arriving before Initialize are dropped.
                _logger?.WriteLine($"SQLITE ERROR - Code: {errorCode} - Message: {Marshal.PtrToStringAnsi(msg)}");
            }
            catch
            {
                // ignored
            }
        }
    }
}
