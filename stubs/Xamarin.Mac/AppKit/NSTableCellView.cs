// Stand-in for AppKit.NSTableCellView: a view-based table's cell; the table sets its object value from
// the data source.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSTableCellView", true)]
	public partial class NSTableCellView : NSView
	{
		public NSTableCellView()
		{
		}

		protected internal NSTableCellView(IntPtr handle) : base(handle)
		{
		}

		public virtual NSObject ObjectValue { get; set; }
	}
}
