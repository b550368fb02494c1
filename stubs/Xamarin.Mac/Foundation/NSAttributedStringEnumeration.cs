// Stand-in for Foundation.NSAttributedStringEnumeration: options for enumerating attribute runs.
using System;

namespace Foundation
{
	[Flags]
	public enum NSAttributedStringEnumeration : ulong
	{
		None = 0,
		Reverse = 1 << 1,
		LongestEffectiveRangeNotRequired = 1 << 20,
	}
}
