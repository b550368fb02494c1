/*
 * Reports ten rows to its table, whatever the backing data.
 */
using System;
using AppKit;

namespace ElneTia.Mac.Views
{
	class IntervalTableDataSource : NSTableViewDataSource
	{
        public override nint GetRowCount(NSTableView tableView)
        {
            return 10;
        }
    }
}
