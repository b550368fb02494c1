// Stand-in for AppKit.NSWindowLevel: the stacking level of a window.
namespace AppKit
{
	public enum NSWindowLevel : long
	{
		Normal = 0,
		Floating = 3,
		Submenu = 3,
		TornOffMenu = 3,
		ModalPanel = 8,
		MainMenu = 24,
		Status = 25,
		PopUpMenu = 101,
		ScreenSaver = 1000,
	}
}
