// Stand-in for AppKit.NSTableViewDelegate: supplies a view-based table's cell views and row heights
// and hears of selection changes.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSTableViewDelegate", false)]
	public partial class NSTableViewDelegate : NSObject
	{
		public NSTableViewDelegate()
		{
		}

		protected internal NSTableViewDelegate(IntPtr handle) : base(handle)
		{
		}

		public virtual NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row) => null;

		public virtual nfloat GetRowHeight(NSTableView tableView, nint row) => tableView.RowHeight;

		public virtual bool ShouldSelectRow(NSTableView tableView, nint row) => true;

		public virtual void SelectionDidChange(NSNotification notification)
		{
		}
	}
}
