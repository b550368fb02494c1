// Stand-in for Foundation.NSDictionary: an immutable map of objects to objects.
using System.Collections;
using System.Collections.Generic;

namespace Foundation
{
	public class NSDictionary : NSObject, IEnumerable<KeyValuePair<NSObject, NSObject>>
	{
		internal readonly Dictionary<NSObject, NSObject> items;

		public NSDictionary()
		{
			items = new Dictionary<NSObject, NSObject>();
		}

		internal NSDictionary(IDictionary<NSObject, NSObject> items)
		{
			this.items = new Dictionary<NSObject, NSObject>(items);
		}

		public nuint Count => (nuint)items.Count;

		public NSObject[] Keys => new List<NSObject>(items.Keys).ToArray();

		public virtual NSObject this[NSObject key]
		{
			get => ObjectForKey(key);
			set => throw new System.NotSupportedException("The dictionary is immutable.");
		}

		public NSObject ObjectForKey(NSObject key) => key != null && items.TryGetValue(key, out var value) ? value : null;

		public bool ContainsKey(NSObject key) => key != null && items.ContainsKey(key);

		public IEnumerator<KeyValuePair<NSObject, NSObject>> GetEnumerator() => items.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}
}
