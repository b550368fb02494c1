// Stand-in for AppKit's NSStringDrawingOptions flags.
using System;

namespace AppKit
{
	[Flags]
	public enum NSStringDrawingOptions : ulong
	{
		UsesLineFragmentOrigin = 1,
		UsesFontLeading = 2,
	}
}
