// Stand-in for AppKit.NSWindowOrderingMode: where a view or window goes relative to another.
namespace AppKit
{
	public enum NSWindowOrderingMode : long
	{
		Below = -1,
		Out = 0,
		Above = 1,
	}
}
