// Stand-in for AppKit.NSScrollerPart.
namespace AppKit
{
	public enum NSScrollerPart : ulong
	{
		None = 0,
		DecrementPage = 1,
		Knob = 2,
		IncrementPage = 3,
		DecrementLine = 4,
		IncrementLine = 5,
		KnobSlot = 6,
	}
}
