// Stand-in for AppKit.NSLayoutConstraintOrientation: the axis a content priority applies to.
namespace AppKit
{
	public enum NSLayoutConstraintOrientation : long
	{
		Horizontal = 0,
		Vertical = 1,
	}
}
