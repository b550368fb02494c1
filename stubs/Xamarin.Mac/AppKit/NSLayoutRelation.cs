// Stand-in for AppKit.NSLayoutRelation.
namespace AppKit
{
	public enum NSLayoutRelation : long
	{
		LessThanOrEqual = -1,
		Equal = 0,
		GreaterThanOrEqual = 1,
	}
}
