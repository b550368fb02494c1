// Stand-in for AppKit.NSTableView (view-based): on ReloadData, and when it first reaches a window, it
// realises a row view per row, filled with the cell views its delegate makes (object values from the
// data source), stacked by the delegate's row heights, and keeps them as subviews. Cell views of
// replaced rows are kept for MakeView to reuse. Clicking a row selects it and tells the delegate.
using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	[Register("NSTableView", true)]
	public partial class NSTableView : NSControl
	{
		readonly List<NSTableColumn> columns = new List<NSTableColumn>();
		readonly List<NSTableRowView> rows = new List<NSTableRowView>();
		readonly List<nfloat> rowTops = new List<nfloat>();
		readonly List<NSView> reusable = new List<NSView>();
		bool loaded;
		nint selectedRow = -1;

		public NSTableView()
		{
		}

		protected internal NSTableView(IntPtr handle) : base(handle)
		{
		}

		public override bool IsFlipped => true;

		public virtual NSTableViewDataSource DataSource { get; set; }

		public virtual NSTableViewDelegate Delegate { get; set; }

		public virtual NSTableHeaderView HeaderView { get; set; } = new NSTableHeaderView();

		public virtual nfloat RowHeight { get; set; } = 17;

		public virtual CGSize IntercellSpacing { get; set; } = new CGSize(3, 2);

		public virtual NSColor BackgroundColor { get; set; }

		public virtual NSTableViewSelectionHighlightStyle SelectionHighlightStyle { get; set; }

		/// <summary>Raised on a double click in the table.</summary>
		public event EventHandler DoubleClick;

		public virtual void AddColumn(NSTableColumn tableColumn)
		{
			columns.Add(tableColumn);
		}

		#region Rows

		public virtual void ReloadData()
		{
			loaded = true;
			foreach (var row in rows)
			{
				foreach (var cell in row.Subviews)
				{
					cell.RemoveFromSuperview();
					if (cell.Identifier != null)
						reusable.Add(cell);
				}
				row.RemoveFromSuperview();
			}
			rows.Clear();
			rowTops.Clear();

			var count = DataSource?.GetRowCount(this) ?? 0;
			if (selectedRow >= count)
				selectedRow = -1;
			nfloat top = 0;
			var width = Bounds.Width;
			for (nint i = 0; i < count; i++)
			{
				var height = Delegate?.GetRowHeight(this, i) ?? RowHeight;
				var rowView = new NSTableRowView { Frame = new CGRect(0, top, width, height), Selected = i == selectedRow };
				nfloat left = 0;
				foreach (var column in columns)
				{
					var cell = Delegate?.GetViewForItem(this, column, i);
					if (cell == null)
						continue;
					reusable.Remove(cell);
					var cellWidth = columns.Count == 1 ? width : column.Width;
					cell.Frame = new CGRect(left, 0, cellWidth, height);
					left += cellWidth;
					rowView.AddSubview(cell);
					if (cell is NSTableCellView tableCell)
						tableCell.ObjectValue = DataSource?.GetObjectValue(this, column, i);
				}
				rows.Add(rowView);
				rowTops.Add(top);
				AddSubview(rowView);
				top += height;
			}
			SetFrameSize(new CGSize(width, top));
			NeedsDisplay = true;
		}

		/// <summary>A cell view from a replaced row with this identifier, for the delegate to fill again; null when none is left.</summary>
		public virtual NSView MakeView(string identifier, NSObject owner)
		{
			var view = reusable.FirstOrDefault(v => v.Identifier == identifier);
			if (view != null)
				reusable.Remove(view);
			return view;
		}

		public virtual NSView GetView(nint column, nint row, bool makeIfNecessary)
		{
			if (row < 0 || row >= rows.Count || column < 0 || column >= columns.Count)
				return null;
			var cells = rows[(int)row].Subviews;
			var index = (int)column;
			return index < cells.Length ? cells[index] : null;
		}

		public virtual CGRect RectForRow(nint row)
		{
			if (row < 0 || row >= rows.Count)
				return CGRect.Empty;
			return new CGRect(0, rowTops[(int)row], Bounds.Width, rows[(int)row].Frame.Height);
		}

		nint RowAtPoint(CGPoint point)
		{
			for (var i = 0; i < rows.Count; i++)
				if (point.Y >= rowTops[i] && point.Y < rowTops[i] + rows[i].Frame.Height)
					return i;
			return -1;
		}

		public override void ViewDidMoveToWindow()
		{
			base.ViewDidMoveToWindow();
			if (!loaded && Window != null)
				ReloadData();
		}

		/// <summary>Widens the last column so the columns fill the table's width.</summary>
		public override void SizeToFit()
		{
			if (columns.Count == 0)
				return;
			nfloat others = 0;
			for (var i = 0; i < columns.Count - 1; i++)
				others += columns[i].Width;
			columns[columns.Count - 1].Width = NMath.Max(0, Bounds.Width - others);
			var width = Bounds.Width;
			foreach (var row in rows)
				row.Frame = new CGRect(row.Frame.X, row.Frame.Y, width, row.Frame.Height);
		}

		#endregion

		#region Selection

		public virtual nint SelectedRow => selectedRow;

		public virtual void SelectRow(nint row, bool byExtendingSelection)
		{
			if (row < 0 || row >= rows.Count || row == selectedRow)
				return;
			SetSelectedRow(row);
		}

		public virtual void DeselectAll(NSObject sender)
		{
			if (selectedRow != -1)
				SetSelectedRow(-1);
		}

		void SetSelectedRow(nint row)
		{
			if (selectedRow >= 0 && selectedRow < rows.Count)
				rows[(int)selectedRow].Selected = false;
			selectedRow = row;
			if (row >= 0)
				rows[(int)row].Selected = true;
			NeedsDisplay = true;
			Delegate?.SelectionDidChange(new NSNotification("NSTableViewSelectionDidChangeNotification", this));
		}

		/// <summary>A click on a row selects it when the delegate allows; a double click also raises DoubleClick.</summary>
		public override void MouseDown(NSEvent theEvent)
		{
			var row = RowAtPoint(ConvertPointFromView(theEvent.LocationInWindow, null));
			if (row >= 0 && row != selectedRow && (Delegate?.ShouldSelectRow(this, row) ?? true))
				SetSelectedRow(row);
			if (theEvent.ClickCount == 2)
			{
				DoubleClick?.Invoke(this, EventArgs.Empty);
			}
		}

		public override void MouseUp(NSEvent theEvent)
		{
		}

		#endregion
	}
}
