// Stand-in for CoreGraphics.CGEventType: the kinds of input event.
namespace CoreGraphics
{
	public enum CGEventType : uint
	{
		Null = 0,
		LeftMouseDown = 1,
		LeftMouseUp = 2,
		RightMouseDown = 3,
		RightMouseUp = 4,
		MouseMoved = 5,
		LeftMouseDragged = 6,
		RightMouseDragged = 7,
		KeyDown = 10,
		KeyUp = 11,
		FlagsChanged = 12,
		ScrollWheel = 22,
	}
}
