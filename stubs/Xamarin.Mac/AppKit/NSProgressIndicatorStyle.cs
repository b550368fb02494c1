// Stand-in for AppKit.NSProgressIndicatorStyle.
namespace AppKit
{
	public enum NSProgressIndicatorStyle : ulong
	{
		Bar = 0,
		Spinning = 1,
	}
}
