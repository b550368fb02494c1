// Stand-in for Foundation.NSUserDefaults: the user's settings, kept in a property list under the application-data
// folder. As on macOS, "-Key value" pairs on the command line win over the stored values (and are not stored).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Foundation
{
	public class NSUserDefaults : NSObject
	{
		readonly object gate = new object();
		readonly string path;
		readonly Dictionary<string, string> stored;
		readonly Dictionary<string, string> arguments = new Dictionary<string, string>();

		NSUserDefaults(string path, string[] args)
		{
			this.path = path;
			stored = PropertyList.Read(path);
			for (var i = 1; i + 1 < args.Length; i++)
			{
				if (args[i].Length > 1 && args[i][0] == '-')
				{
					arguments[args[i].Substring(1)] = args[i + 1];
					i++;
				}
			}
		}

		public static NSUserDefaults StandardUserDefaults { get; } = new NSUserDefaults(
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
				NSBundle.MainBundle.BundleIdentifier ?? Assembly.GetEntryAssembly()?.GetName().Name ?? "app", "UserDefaults.plist"),
			Environment.GetCommandLineArgs());

		string Get(string key)
		{
			lock (gate)
				return arguments.TryGetValue(key, out var value) || stored.TryGetValue(key, out value) ? value : null;
		}

		void Set(string key, string value)
		{
			lock (gate)
			{
				stored[key] = value;
				PropertyList.Write(path, stored);
			}
		}

		/// <summary>"YES", "true" and non-zero numbers read as true, as on macOS; anything else (or nothing) as false.</summary>
		public bool BoolForKey(string defaultName)
		{
			var value = Get(defaultName)?.Trim();
			if (string.IsNullOrEmpty(value))
				return false;
			if (string.Equals(value, "YES", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
				return true;
			return double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var number) && number != 0;
		}

		public void SetBool(bool value, string defaultName) => Set(defaultName, value ? "1" : "0");

		public string StringForKey(string defaultName) => Get(defaultName);

		public void SetString(string value, string defaultName) => Set(defaultName, value);
	}
}
