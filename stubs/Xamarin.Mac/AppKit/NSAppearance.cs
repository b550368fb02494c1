// Stand-in for AppKit.NSAppearance: a named look (Aqua, ...) an application or view can be given.
using System;
using System.Collections.Generic;
using Foundation;

namespace AppKit
{
	[Register("NSAppearance", true)]
	public partial class NSAppearance : NSObject
	{
		static readonly Dictionary<string, NSAppearance> named = new Dictionary<string, NSAppearance>();

		NSAppearance(string name)
		{
			Name = name;
		}

		public static NSString NameAqua { get; } = new NSString("NSAppearanceNameAqua");

		public virtual string Name { get; }

		public static NSAppearance GetAppearance(NSString name)
		{
			lock (named)
			{
				if (!named.TryGetValue(name, out var appearance))
					named[name] = appearance = new NSAppearance(name);
				return appearance;
			}
		}
	}
}
