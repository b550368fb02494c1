// Stand-in for AppKit's NSImageResizingMode.
namespace AppKit
{
	public enum NSImageResizingMode : long
	{
		Tile = 0,
	}
}
