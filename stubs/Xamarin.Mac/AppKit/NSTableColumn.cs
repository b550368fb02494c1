// Stand-in for AppKit.NSTableColumn: a table column's identifier, width and (cell-based) data cell.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSTableColumn", true)]
	public partial class NSTableColumn : NSObject
	{
		public NSTableColumn(string identifier)
		{
			Identifier = identifier;
		}

		public virtual string Identifier { get; set; }

		public virtual nfloat Width { get; set; } = 100;

		public virtual NSCell DataCell { get; set; }
	}
}
