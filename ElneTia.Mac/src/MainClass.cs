/*
 * Starts the Cocoa app: it loads AppKit natively, initializes the managed NSApplication, pins the
 * appearance on macOS 10.14 and later, and then enters the run loop.
 */
using System.Runtime.InteropServices;
using AppKit;
using Foundation;

namespace ElneTia.Mac
{
	static class MainClass
	{
		[DllImport("/System/Library/Frameworks/Cocoa.framework/Cocoa")]
		static extern bool NSApplicationLoad();

		static void Main(string[] args)
		{
			NSApplicationLoad();
			NSApplication.Init();
			// Runs after Init, because it touches SharedApplication, and before Main, so the run
			// loop starts with the appearance already set.
			PreventSystemAppearanceFromBreakingOurUI();
			NSApplication.Main(args);
		}

		/// <summary>
		/// Work around: https://bugzilla.xamarin.com/show_bug.cgi?id=56178
		/// </summary>
		static void PreventSystemAppearanceFromBreakingOurUI()
		{
			if (NSProcessInfo.ProcessInfo.IsOperatingSystemAtLeastVersion(new NSOperatingSystemVersion { Major=10, Minor=14 }))
			{
				NSApplication.SharedApplication.Appearance = NSAppearance.GetAppearance(NSAppearance.NameAqua);
			}
		}
	}
}
