// Stand-in for Foundation.NSIndexSet: an immutable sorted set of indexes.
using System.Collections.Generic;

namespace Foundation
{
	public class NSIndexSet : NSObject
	{
		readonly SortedSet<nuint> indexes;

		public NSIndexSet()
		{
			indexes = new SortedSet<nuint>();
		}

		public NSIndexSet(nuint value)
		{
			indexes = new SortedSet<nuint> { value };
		}

		public nuint Count => (nuint)indexes.Count;

		/// <summary>The smallest index, or nuint.MaxValue (NSNotFound) when the set is empty.</summary>
		public nuint FirstIndex => indexes.Count == 0 ? nuint.MaxValue : indexes.Min;
	}
}
