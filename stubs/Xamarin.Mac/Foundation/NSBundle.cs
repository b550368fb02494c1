// Stand-in for Foundation.NSBundle: the program's bundle is its output folder; the info dictionary is read from
// the Info.plist beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace Foundation
{
	public class NSBundle : NSObject
	{
		readonly string root;
		readonly Dictionary<string, string> info;

		NSBundle(string root)
		{
			this.root = root;
			info = PropertyList.Read(Path.Combine(root, "Info.plist"));
		}

		public static NSBundle MainBundle { get; } = new NSBundle(AppContext.BaseDirectory);

		public string BundleIdentifier => info.TryGetValue("CFBundleIdentifier", out var id) ? id : null;

		public NSObject ObjectForInfoDictionary(string key) => info.TryGetValue(key, out var value) ? new NSString(value) : null;

		/// <summary>The resource's path (looked for in Resources/ and then beside the program), or null when it is missing.</summary>
		public string PathForResource(string name, string ofType)
		{
			var file = string.IsNullOrEmpty(ofType) ? name : name + "." + ofType;
			foreach (var folder in new[] { Path.Combine(root, "Resources"), root })
			{
				var path = Path.Combine(folder, file);
				if (File.Exists(path))
					return path;
			}
			return null;
		}
	}
}
