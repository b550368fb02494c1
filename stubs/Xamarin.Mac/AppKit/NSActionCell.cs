// Stand-in for AppKit.NSActionCell: a cell of a control that sends actions.
using System;
using Foundation;

namespace AppKit
{
	[Register("NSActionCell", true)]
	public partial class NSActionCell : NSCell
	{
		public NSActionCell()
		{
		}
	}
}
