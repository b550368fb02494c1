// Stand-in for AppKit.NSCellStateValue: a button's or cell's check state.
namespace AppKit
{
	public enum NSCellStateValue : long
	{
		Mixed = -1,
		Off = 0,
		On = 1,
	}
}
