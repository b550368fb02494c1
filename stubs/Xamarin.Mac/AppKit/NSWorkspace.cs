// Stand-in for AppKit.NSWorkspace: opening things writes what would be opened to standard output
// ("open: ADDRESS"); applications are looked for in the usual Applications folders.
using System;
using System.IO;
using System.Linq;
using Foundation;

namespace AppKit
{
	[Register("NSWorkspace", true)]
	public partial class NSWorkspace : NSObject
	{
		NSWorkspace()
		{
		}

		public static NSWorkspace SharedWorkspace { get; } = new NSWorkspace();

		public virtual bool OpenUrl(NSUrl url)
		{
			if (url == null)
				return false;
			Console.WriteLine($"open: {url.AbsoluteString}");
			return true;
		}

		public virtual bool OpenFile(string fullPath)
		{
			Console.WriteLine($"open: {fullPath}");
			return true;
		}

		public virtual string FullPathForApplication(string appName)
		{
			var folders = new[]
			{
				"/Applications",
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Applications"),
			};
			return folders.Select(folder => Path.Combine(folder, appName)).FirstOrDefault(Directory.Exists);
		}

		public virtual bool LaunchApplication(string appName)
		{
			var path = FullPathForApplication(appName);
			if (path == null)
				return false;
			Console.WriteLine($"open: {path}");
			return true;
		}
	}
}
