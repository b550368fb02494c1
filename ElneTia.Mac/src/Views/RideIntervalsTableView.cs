/*
 * Table view with three columns, Name, Time and NP, that resizes with its superview and gets its
 * row count from IntervalTableDataSource.
 */
using AppKit;
using Foundation;

namespace ElneTia.Mac.Views
{
	public class RideIntervalsTableView : NSTableView
	{
		public RideIntervalsTableView()
		{
            AutoresizingMask = NSViewResizingMask.HeightSizable | NSViewResizingMask.WidthSizable;
            AddColumn(new NSTableColumn("Name"));
            AddColumn(new NSTableColumn("Time"));
            AddColumn(new NSTableColumn("NP"));

            DataSource = new IntervalTableDataSource();
            Delegate = new IntervalTableDelegate();
		}

        /// <summary>
        /// Defers entirely to the base implementation.
        /// </summary>
        public override NSView MakeView(string identifier, NSObject owner)
        {
            return base.MakeView(identifier, owner);
        }
    }
}
