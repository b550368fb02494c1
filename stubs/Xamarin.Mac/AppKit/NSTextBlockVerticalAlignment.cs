// Stand-in for AppKit's NSTextBlockVerticalAlignment.
namespace AppKit
{
	public enum NSTextBlockVerticalAlignment : ulong
	{
		Top = 0,
		Middle = 1,
		Bottom = 2,
	}
}
