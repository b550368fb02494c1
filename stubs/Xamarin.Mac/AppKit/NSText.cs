// Stand-in for AppKit.NSText: the base of text-editing views (the window's field editor).
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSText", true)]
	public partial class NSText : NSView
	{
		public NSText()
		{
		}
	}
}
