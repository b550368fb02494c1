// Stand-in for Foundation.NSKeyValueObservingOptions: what a key-value observer is told.
using System;

namespace Foundation
{
	[Flags]
	public enum NSKeyValueObservingOptions : ulong
	{
		New = 1,
		Old = 2,
		Initial = 4,
		Prior = 8,
	}
}
