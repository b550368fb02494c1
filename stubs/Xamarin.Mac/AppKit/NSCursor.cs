// Stand-in for AppKit.NSCursor: there is no pointer to show, so cursors are plain named objects.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSCursor", true)]
	public partial class NSCursor : NSObject
	{
		readonly string name;

		NSCursor(string name)
		{
			this.name = name;
		}

		public static NSCursor ResizeUpDownCursor { get; } = new NSCursor("resizeUpDown");

		static bool hiddenUntilMouseMoves;

		public static void SetHiddenUntilMouseMoves(bool flag)
		{
			hiddenUntilMouseMoves = flag;
		}

		public override string ToString() => name;
	}
}
