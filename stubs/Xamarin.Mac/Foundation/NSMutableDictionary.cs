// Stand-in for Foundation.NSMutableDictionary: a map of objects to objects that can change.
using System.Collections.Generic;

namespace Foundation
{
	public class NSMutableDictionary : NSDictionary
	{
		public NSMutableDictionary()
		{
		}

		internal NSMutableDictionary(IDictionary<NSObject, NSObject> items) : base(items)
		{
		}

		public override NSObject this[NSObject key]
		{
			get => ObjectForKey(key);
			set
			{
				if (value == null)
					items.Remove(key);
				else
					items[key] = value;
			}
		}

		public void Remove(NSObject key) => items.Remove(key);
	}
}
