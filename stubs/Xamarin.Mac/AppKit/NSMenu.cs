// Stand-in for AppKit.NSMenu: a menu keeping its items (the application's main menu is read from the main nib,
// see MainNib); picking an item sends its action as AppKit does. The menu bar's height is asked for too.
using System;
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
	[Register("NSMenu", true)]
	public partial class NSMenu : NSObject
	{
		readonly List<NSMenuItem> items = new List<NSMenuItem>();

		public NSMenu()
		{
		}

		public NSMenu(string aTitle)
		{
			Title = aTitle;
		}

		public virtual string Title { get; set; }

		public virtual NSMenuItem[] Items => items.ToArray();

		public virtual void AddItem(NSMenuItem newItem)
		{
			items.Add(newItem);
			newItem.Menu = this;
		}

		public virtual nint IndexOf(NSMenuItem item) => items.IndexOf(item);

		/// <summary>Sends the item's action to its target, or with none up the responder chain (NSApplication.SendAction).</summary>
		public virtual void PerformActionForItem(nint index)
		{
			var item = items[(int)index];
			if (item.Action != null)
				NSApplication.SharedApplication.SendAction(item.Action, item.Target, item);
		}

		public virtual nfloat MenuBarHeight => NSScreen.MenuBarHeight;
	}
}
