// Stand-in for AppKit.NSStackViewGravity: the area of a stack view a view is added to.
namespace AppKit
{
	public enum NSStackViewGravity : long
	{
		Top = 1,
		Leading = 1,
		Center = 2,
		Bottom = 3,
		Trailing = 3,
	}
}
