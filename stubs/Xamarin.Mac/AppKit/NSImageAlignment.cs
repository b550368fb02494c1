// Stand-in for AppKit's NSImageAlignment.
namespace AppKit
{
	public enum NSImageAlignment : ulong
	{
		Center = 0,
		Left = 4,
	}
}
