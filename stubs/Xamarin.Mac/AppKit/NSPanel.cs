// Stand-in for AppKit.NSPanel: an auxiliary window.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSPanel", true)]
	public partial class NSPanel : NSWindow
	{
		public NSPanel()
		{
		}
	}
}
