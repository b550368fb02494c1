// Stand-in for AppKit.NSWindowStyle: a window's frame style.
using System;

namespace AppKit
{
	[Flags]
	public enum NSWindowStyle : ulong
	{
		Borderless = 0,
		Titled = 1,
		Closable = 2,
		Miniaturizable = 4,
		Resizable = 8,
		FullSizeContentView = 1 << 15,
	}
}
