// Stand-in for AppKit.NSLayoutPriority: the named constraint priorities.
namespace AppKit
{
	public enum NSLayoutPriority : int
	{
		Required = 1000,
		DefaultHigh = 750,
		DragThatCanResizeWindow = 510,
		WindowSizeStayPut = 500,
		DragThatCannotResizeWindow = 490,
		DefaultLow = 250,
		FittingSizeCompression = 50,
	}
}
