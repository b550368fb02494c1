// Stand-in for AppKit's NSTextAlignment (macOS numbering).
namespace AppKit
{
	public enum NSTextAlignment : long
	{
		Left = 0,
		Right = 1,
		Center = 2,
		Justified = 3,
		Natural = 4,
	}
}
