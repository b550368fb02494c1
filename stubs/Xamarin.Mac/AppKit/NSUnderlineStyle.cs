// Stand-in for AppKit's NSUnderlineStyle.
namespace AppKit
{
	public enum NSUnderlineStyle : long
	{
		Single = 1,
	}
}
