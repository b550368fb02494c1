// Stand-in for AppKit.NSTextView: an editable text view; the window's field editor is one.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSTextView", true)]
	public partial class NSTextView : NSText
	{
		public NSTextView()
		{
		}

		public virtual NSColor InsertionPointColor { get; set; }
	}
}
