/*
 * A single-column NSTableView bound to a reactive list. Setting Items reloads the rows at once and
 * again on every change to the list, always on the main thread. Selection changes reported by the
 * table delegate flow into SelectedIndex, which selects the row, scrolls it into view and raises
 * ItemSelected with the model. A double-click raises ItemDoubleTapped with the row cell's
 * controller. Subclasses replace the cell, delegate and data source through the protected virtual
 * factories called from the constructor.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using AppKit;
using CoreGraphics;
using Foundation;
using ReactiveUI;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.Controls
{
	public class ListView : NSTableView
	{
		protected readonly IListItemControllerFactory ItemControllerFactory;

		public event EventHandler<ListEventArgs> ItemSelected;

		public event EventHandler<ListEventArgs> ItemDoubleTapped;

		readonly NSTableColumn _columnOne = new NSTableColumn("0");
		bool _updating;
		IDisposable _dataChangedSubscription;
		IReadOnlyReactiveList<object> _models;
		int _selectedIndex;
		nfloat lastWidth = -1;

		public ListView(IListItemControllerFactory itemControllerFactory)
		{
			ItemControllerFactory = itemControllerFactory;
			// A null header view removes the column header.
			HeaderView = null;
			ConfigureCell(_columnOne);
			AddColumn(_columnOne);

			// ItemControllerFactory is assigned before this virtual call because overrides such as
			// PaintableListView's read it.
			var the_delegate = CreateDelegate();

			the_delegate.SelectionChanged += () => 
			SelectedIndex = (int)SelectedRow;
			Delegate = the_delegate;

			DataSource = CreateDataSource();
			DoubleClick += HandleDoubleClick;
		}

		void HandleDoubleClick(object sender, EventArgs e)
		{
			var tmp = ItemDoubleTapped;
			if (tmp != null)
			{ 
				var selectedRow = (int)SelectedRow;
				if (selectedRow >= 0)
				{
					// Only PaintableListCellView rows produce the event. Rows drawn with a plain
					// text cell yield no controller.
					var cellView = GetView(0, selectedRow, true) as PaintableListCellView;
					if (cellView != null)
					{
						tmp(this, new ListEventArgs(cellView.Controller, selectedRow));
					}
				}
				return;
			}
		}

		public ListView(IntPtr handle) :
			base(handle)
		{
		}

		public IReadOnlyReactiveList<object> Items
		{
			get { return _models; }
			set
			{
				_models = value;
				// The old subscription is disposed so that a replaced list no longer triggers
				// reloads.
				_dataChangedSubscription?.Dispose();
				_dataChangedSubscription = 
					_models?.Changed
						.Select(_ => Unit.Default)
						.StartWith(Unit.Default)
						.ObserveOn(RxApp.MainThreadScheduler)
						.Subscribe(_ => ReloadData());
			}
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				// The flag stops reentrant sets while this setter is changing the table's own
				// selection.
				if (_updating) return;
				_updating = true;
				// Any index outside 0 to Count-1, such as -1 from an empty table selection, clears
				// the selection and stores -1.
				if ((value >= 0) && (value< _models.Count))
				{
					_selectedIndex = value;
					SelectRow(_selectedIndex, false);
					ItemSelected?.Invoke(this, new ListEventArgs(_models[_selectedIndex], _selectedIndex));
					this.ScrollRectToVisible(RectForRow(_selectedIndex));
				}
				else
				{
					DeselectAll(this);
					_selectedIndex = -1;
				}
				_updating = false;
			}
		}

		public override void SetFrameSize(CGSize newSize)
		{
			base.SetFrameSize(newSize);

			// Only a change in width matters. SizeToFit is queued on the main thread rather than
			// run inside the resize.
			if (newSize.Width == lastWidth) return;

			lastWidth = newSize.Width;
			BeginInvokeOnMainThread(SizeToFit);
		}

		/// <summary>
		/// Besides returning the cell, this installs it as the column's DataCell.
		/// </summary>
		protected virtual NSActionCell ConfigureCell(NSTableColumn column)
		{
			var cell = new NSTextFieldCell
			{
				AllowsEditingTextAttributes = false,
				Font = NSFont.SystemFontOfSize(NSFont.SmallSystemFontSize)
			};
			column.DataCell = cell;
			return cell;
		}
		protected virtual ListViewDelegate CreateDelegate()
		{
				return new ListViewDelegate();
		}

		protected virtual ListViewDataSource CreateDataSource()
		{
			return new ListViewDataSource(this);
		}
	}


}
