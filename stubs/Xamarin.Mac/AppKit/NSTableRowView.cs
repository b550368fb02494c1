// Stand-in for AppKit.NSTableRowView: holds one row's cell views in a view-based table.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSTableRowView", true)]
	public partial class NSTableRowView : NSView
	{
		public override bool IsFlipped => true;

		public virtual bool Selected { get; set; }
	}
}
