// Stand-in for AppKit.NSUserInterfaceLayoutOrientation: the axis of a stack view.
namespace AppKit
{
	public enum NSUserInterfaceLayoutOrientation : long
	{
		Horizontal = 0,
		Vertical = 1,
	}
}
