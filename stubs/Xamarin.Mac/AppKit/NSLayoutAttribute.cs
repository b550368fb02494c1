// Stand-in for AppKit.NSLayoutAttribute: the part of a view a constraint relates.
namespace AppKit
{
	public enum NSLayoutAttribute : long
	{
		NoAttribute = 0,
		Left = 1,
		Right = 2,
		Top = 3,
		Bottom = 4,
		Leading = 5,
		Trailing = 6,
		Width = 7,
		Height = 8,
		CenterX = 9,
		CenterY = 10,
		Baseline = 11,
	}
}
