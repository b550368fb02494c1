// Stand-in machinery for what NSApplication.Main does with the bundle's main nib (Info.plist's NSMainNibFile), no
// AppKit type of its own: the nib ships as its Interface Builder source (NAME.xib beside the program), and its main
// menu (the <menu systemMenu="main"> element) becomes NSApplication.MainMenu, each item with its title, key
// equivalent, submenu and action. The actions go to the First Responder (target -1), so they carry no target and
// NSApplication.SendAction finds their receiver. The application delegate is made by NSApplication.Main.
using System.Linq;
using System.Xml.Linq;
using Foundation;
using ObjCRuntime;

namespace AppKit
{
	internal static class MainNib
	{
		/// <summary>The main nib's menu, or null when the bundle names no main nib.</summary>
		public static NSMenu LoadMenu(NSBundle bundle)
		{
			var name = bundle.ObjectForInfoDictionary("NSMainNibFile")?.ToString();
			if (name == null)
				return null;
			var path = bundle.PathForResource(name, "xib") ?? throw new System.IO.FileNotFoundException($"The main nib '{name}.xib' is not in the bundle.");
			return Menu(XDocument.Load(path).Descendants("menu").First(m => (string)m.Attribute("systemMenu") == "main"));
		}

		static NSMenu Menu(XElement element)
		{
			var menu = new NSMenu((string)element.Attribute("title"));
			foreach (var item in element.Element("items")?.Elements("menuItem") ?? Enumerable.Empty<XElement>())
			{
				var action = (string)item.Element("connections")?.Element("action")?.Attribute("selector");
				var submenu = item.Element("menu");
				menu.AddItem(new NSMenuItem((string)item.Attribute("title"), action == null ? null : new Selector(action), (string)item.Attribute("keyEquivalent") ?? string.Empty)
				{
					Submenu = submenu == null ? null : Menu(submenu)
				});
			}
			return menu;
		}
	}
}
