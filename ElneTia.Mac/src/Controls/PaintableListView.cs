/*
 * A ListView variant whose rows are PaintableListCellViews. It drops the text cell and installs a
 * delegate that takes each row's identifier from the factory. The delegate reuses a cached view
 * with that identifier or creates a new cell with a fresh controller, and it takes row heights
 * from the factory. The default data source still feeds each cell its row number, which binds the
 * cell to its model.
 */
using System;
using AppKit;
using Foundation;

namespace ElneTia.Mac.Controls
{
	public class PaintableListView : ListView
	{
		public PaintableListView(Base.IListItemControllerFactory itemControllerFactory) : base(itemControllerFactory) { }

		public PaintableListView(IntPtr handle) : base(handle) { }

		protected override NSActionCell ConfigureCell(NSTableColumn column)
		{
			// Returning null leaves the column with no data cell, so rows come from the delegate's
			// views.
			return null;
		}

		protected override ListViewDelegate CreateDelegate()
		{
			return new PaintableListViewDelegate(this, ItemControllerFactory);
		}

		protected override ListViewDataSource CreateDataSource()
		{
			return new ListViewDataSource(this);
		}
	}

	public class PaintableListViewDelegate : ListViewDelegate
	{
		readonly PaintableListView _owner;
		readonly Base.IListItemControllerFactory _itemControllerFactory;

		public PaintableListViewDelegate(PaintableListView owner, Base.IListItemControllerFactory itemControllerFactory)
		{
			_owner = owner;
			_itemControllerFactory = itemControllerFactory;
		}

		public PaintableListViewDelegate(IntPtr handle) : base(handle) { }

		public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
		{
			// Rows past the end of the list get no view.
			if (row >= _owner.Items.Count)
				return null;

			var item = _owner.Items[(int) row];

			var identifier = _itemControllerFactory.GetIdentifier(item);
			// A reused view keeps its controller, and setting its ObjectValue later rebinds that
			// controller to this row's item.
			var view = tableView.MakeView(identifier, this) as PaintableListCellView;

			if (view == null)
			{
				var controller = _itemControllerFactory.Create(item);
				view = new PaintableListCellView(_owner, controller)
				{
					Identifier = identifier
				};
			}

			return view;
		}

		public override bool ShouldSelectRow(NSTableView tableView, nint row)
		{
			// Every row is selectable.
			return true;
		}

		public override nfloat GetRowHeight(NSTableView tableView, nint row)
		{
			var item = _owner.Items[(int)row];
			return _itemControllerFactory.GetRowHeight(item);
		}
	}
}
