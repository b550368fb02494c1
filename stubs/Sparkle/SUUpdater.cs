// Stands in for the Sparkle framework's SUUpdater: checks the host's feed (SUFeedURL in the user
// defaults, as `-SUFeedURL ADDRESS` on the command line sets it, else in the main bundle's info
// dictionary) and reports, as a line on standard output, the newest item when it is newer than the
// host's CFBundleVersion, or that there is none. Nothing is downloaded or installed.
using System;
using System.Linq;
using System.Threading.Tasks;
using Foundation;

namespace Sparkle
{
	public class SUUpdater
	{
		public static SUUpdater SharedUpdater { get; } = new SUUpdater();

		public bool AutomaticallyChecksForUpdates { get; set; }

		public bool AutomaticallyDownloadsUpdates { get; set; }

		/// <summary>
		/// Runs the check off the calling thread; a feed that cannot be read reports nothing.
		/// </summary>
		public void CheckForUpdatesInBackground()
		{
			Task.Run(() =>
			{
				try
				{
					var notice = Check();
					if (notice != null)
						Console.WriteLine(notice);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine($"update check failed: {e.Message}");
				}
			});
		}

		/// <summary>"update available: ..." or "no newer version than ...", or null when there is no feed to read.</summary>
		static string Check()
		{
			var info = NSBundle.MainBundle;
			var feed = NSUserDefaults.StandardUserDefaults.StringForKey("SUFeedURL") ?? info.ObjectForInfoDictionary("SUFeedURL")?.ToString();
			var current = info.ObjectForInfoDictionary("CFBundleVersion")?.ToString() ?? "0";
			var appcast = new SUAppcast();
			if (feed == null || !appcast.Fetch(feed))
				return null;

			var newest = appcast.Items.Where(i => i.VersionString != null)
				.Aggregate((SUAppcastItem)null, (best, i) => best == null || CompareVersions(i.VersionString, best.VersionString) > 0 ? i : best);
			return newest != null && CompareVersions(newest.VersionString, current) > 0
				? $"update available: {newest.DisplayVersionString} ({newest.VersionString}) {newest.Title}"
				: $"no newer version than {current}";
		}

		/// <summary>
		/// Compares dotted versions part by part: numbers by value, other parts by ordinal text;
		/// a missing part counts as 0, so 1.2 equals 1.2.0.
		/// </summary>
		static int CompareVersions(string a, string b)
		{
			var left = a.Split('.', '-');
			var right = b.Split('.', '-');
			for (var i = 0; i < Math.Max(left.Length, right.Length); i++)
			{
				var x = i < left.Length ? left[i] : "0";
				var y = i < right.Length ? right[i] : "0";
				var result = long.TryParse(x, out var nx) && long.TryParse(y, out var ny)
					? nx.CompareTo(ny)
					: string.CompareOrdinal(x, y);
				if (result != 0)
					return result;
			}
			return 0;
		}
	}
}
