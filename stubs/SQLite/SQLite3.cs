// Stand-in for sqlite-net's SQLite3: process-wide SQLite set-up (initialize, shut down, configure, log callback),
// handed on to SQLitePCLRaw.
using System;
using SQLitePCL;

namespace SQLite
{
	public static class SQLite3
	{
		/// <summary>
		/// Holds only Serialized and Log, where sqlite-net's enum lists SingleThread, MultiThread
		/// and Serialized and has no Log.
		/// </summary>
		public enum ConfigOption
		{
			Serialized = 3,
			Log = 16
		}

		public delegate void ErrorCallbackFunc(nint pArg, int errorCode, nint msg);

		private static ErrorCallbackFunc _logCallback;

		static SQLite3()
		{
			Batteries_V2.Init();
		}

		public static int Initialize() => raw.sqlite3_initialize();

		public static int Shutdown() => raw.sqlite3_shutdown();

		public static int Config(ConfigOption option) => raw.sqlite3_config((int)option);

		public static int Config_Log(ConfigOption option, ErrorCallbackFunc func, IntPtr pvUser)
		{
			if (option != ConfigOption.Log)
			{
				throw new ArgumentException("Only ConfigOption.Log takes a callback.", nameof(option));
			}

			_logCallback = func;
			return raw.sqlite3_config_log((_, errorCode, msg) => OnLog(pvUser, errorCode, msg), null);
		}

		private static unsafe void OnLog(IntPtr pvUser, int errorCode, utf8z msg)
		{
			fixed (byte* text = msg)
			{
				_logCallback?.Invoke(pvUser, errorCode, (nint)text);
			}
		}
	}
}
