// Stand-in for AppKit.NSMenuItem: one item of a menu, with its title, key equivalent, action and target, or a submenu.
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	[Register("NSMenuItem", true)]
	public partial class NSMenuItem : NSObject
	{
		public NSMenuItem(string title, Selector selectorAction, string charCode)
		{
			Title = title;
			Action = selectorAction;
			KeyEquivalent = charCode;
		}

		public virtual string Title { get; set; }

		public virtual string KeyEquivalent { get; set; }

		public virtual Selector Action { get; set; }

		public virtual NSObject Target { get; set; }

		public virtual NSMenu Submenu { get; set; }

		/// <summary>The menu the item is in.</summary>
		public virtual NSMenu Menu { get; internal set; }
	}
}
