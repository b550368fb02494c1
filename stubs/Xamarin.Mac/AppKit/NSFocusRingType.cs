// Stand-in for AppKit.NSFocusRingType.
namespace AppKit
{
	public enum NSFocusRingType : ulong
	{
		Default = 0,
		None = 1,
		Exterior = 2,
	}
}
