// Stand-in for CoreImage.CIFilter: a named image filter that keeps its input values; nothing is rendered.
using System.Collections.Generic;
using Foundation;

namespace CoreImage
{
	public class CIFilter : NSObject
	{
		readonly Dictionary<string, NSObject> values = new Dictionary<string, NSObject>();

		CIFilter(string name)
		{
			Name = name;
		}

		internal string Name { get; }

		public static CIFilter FromName(string filterName) => new CIFilter(filterName);

		public void SetDefaults() => values.Clear();

		public void SetValueForKey(NSObject value, NSString key) => values[key] = value;
	}
}
