// Stand-in for AppKit.NSTableViewDataSource: where a table view gets its row count and values.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSTableViewDataSource", false)]
	public partial class NSTableViewDataSource : NSObject
	{
		public NSTableViewDataSource()
		{
		}

		public virtual nint GetRowCount(NSTableView tableView) => 0;

		public virtual NSObject GetObjectValue(NSTableView tableView, NSTableColumn tableColumn, nint row) => null;

		public virtual void SetObjectValue(NSTableView tableView, NSObject theObject, NSTableColumn tableColumn, nint row)
		{
		}
	}
}
