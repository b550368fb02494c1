// Stand-in for AppKit.NSTableViewSelectionHighlightStyle.
namespace AppKit
{
	public enum NSTableViewSelectionHighlightStyle : long
	{
		None = -1,
		Regular = 0,
		SourceList = 1,
	}
}
