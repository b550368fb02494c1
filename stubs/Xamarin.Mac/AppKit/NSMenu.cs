// Stand-in for AppKit.NSMenu: the application's menu; only the menu bar's height is asked for.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSMenu", true)]
	public partial class NSMenu : NSObject
	{
		public virtual nfloat MenuBarHeight => NSScreen.MenuBarHeight;
	}
}
