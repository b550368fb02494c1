/*
 * Reports the owning ListView's Items count as the row count (0 when Items is null). Each row's
 * object value is the row number in an NSNumber, or -1 for rows outside the list. Edits are
 * ignored.
 */
using System;
using AppKit;
using Foundation;

namespace ElneTia.Mac.Controls
{
	public class ListViewDataSource : NSTableViewDataSource
	{
		readonly ListView _listView;

		public ListViewDataSource(ListView listView)
		{
			_listView = listView;
		}

		public override NSObject GetObjectValue(NSTableView tableView, NSTableColumn tableColumn, nint row)
		{
			if (row >= 0)
			{
				if (row < (_listView.Items?.Count ?? 0))
				{
					return new NSNumber(row);
				}
			}

			return new NSNumber(-1);
		}

		public override nint GetRowCount(NSTableView tableView)
		{
			return _listView.Items?.Count ?? 0;
		}

		public override void SetObjectValue(NSTableView tableView, NSObject theObject, NSTableColumn tableColumn, nint row)
		{
		}
	}
}
