// Stand-in for AppKit.NSTableHeaderView: the strip of column titles above a table.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSTableHeaderView", true)]
	public partial class NSTableHeaderView : NSView
	{
	}
}
