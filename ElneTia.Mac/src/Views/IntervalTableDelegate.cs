using AppKit;

namespace ElneTia.Mac.Views
{
	/// <summary>
	/// The intervals table's delegate; it supplies no row views of its own.
	/// </summary>
	class IntervalTableDelegate : NSTableViewDelegate
	{
	}
}
