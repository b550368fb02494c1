// Stand-in for AppKit's NSTypesetterBehavior.
namespace AppKit
{
	public enum NSTypesetterBehavior : long
	{
		Specific_10_2_WithCompatibility = 1,
	}
}
