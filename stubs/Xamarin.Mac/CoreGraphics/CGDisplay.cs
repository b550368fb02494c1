// Stand-in for CoreGraphics.CGDisplay: the displays. The stand-in host has one, the main display, of a fixed size
// in points (AppKit's NSScreen.MainScreen takes its frame from here).
using System;

namespace CoreGraphics
{
	public static class CGDisplay
	{
		const int MainWidth = 1440;
		const int MainHeight = 900;

		public static int MainDisplayID => 1;

		public static nint GetWidth(int display) => display == MainDisplayID ? MainWidth : 0;

		public static nint GetHeight(int display) => display == MainDisplayID ? MainHeight : 0;
	}
}
