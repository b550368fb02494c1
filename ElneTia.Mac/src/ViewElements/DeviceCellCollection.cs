/*
 * Lays out DeviceCell subviews in a grid of fixed 360 by 260 cells, with the number of columns
 * taken from the view's current width. Each cell is pinned by a left and a top constraint, and
 * these are stored next to the cell so their constants can be recomputed from the cell's list
 * index whenever the width or the cell count changes. A separate height constraint grows with the
 * number of rows. Cells fade in when added and fade out before removal while the view is visible.
 * The lifetime manager owns the cells until they are removed or the view is disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using JetBrains.Annotations;
using ElneTia.Client.Desktop.ViewModels;
using ElneTia.Mac.Controls.Base;

using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public class DeviceCellCollection : View
	{
		/// <summary>
		/// Kept equal to CellHeight times the number of rows. It starts at one row here, and
		/// UpdateHeight resizes it.
		/// </summary>
		readonly NSLayoutConstraint _heightConstraint;
		const int CellWidth = 360;
		const int CellHeight = 260;
		/// <summary>
		/// Column count the cells were last placed for. Layout compares against it so cells move
		/// only when the count really changes.
		/// </summary>
		int _columns;

		readonly LifetimeManager _lifetimeManager = new LifetimeManager();
		/// <summary>
		/// Each entry holds a cell, its left constraint and its top constraint. List order is grid
		/// order, so removing an entry shifts every later cell back one slot.
		/// </summary>
		readonly List<Tuple<DeviceCell, NSLayoutConstraint, NSLayoutConstraint>> _cells = new List<Tuple<DeviceCell, NSLayoutConstraint, NSLayoutConstraint>>();

		public DeviceCellCollection()
		{
			AddConstraint(_heightConstraint = this.Height().EqualTo(CellHeight).ToLayoutConstraints().Single());
		}

		public override CGRect Bounds
		{
			get
			{
				return base.Bounds;
			}
			set
			{
				// The widths are compared before base.Bounds is replaced. Only the width affects
				// the column count, so a height-only change does not reposition the cells.
				var widthChanged = value.Width != base.Bounds.Width;

				base.Bounds = value;

				if (widthChanged)
				{
					PositionCells();
				}
			}
		}

		public void AddViewModel(DeviceItemViewModel viewModel)
		{
			// A view model whose model Id is already shown is ignored, so adding the same device
			// twice creates no second cell.
			if (_cells.Any(x => x.Item1.ViewModel.Model.Id == viewModel.Model.Id))
				return;

			var cell = new DeviceCell
			{
				ViewModel = viewModel,
				TranslatesAutoresizingMaskIntoConstraints = false
			};
			_lifetimeManager.Register(cell);

			AddSubview(cell);
			this.AddConstraints(
				cell.Width().EqualTo(CellWidth),
				cell.Height().EqualTo(CellHeight)
			);

			// The new cell takes index _cells.Count before it is added. For example, at width 800
			// there are 2 columns, and a fifth cell (index 4) gets left 360 * (4 % 2) = 0 and top
			// 260 * (4 / 2) = 520.
			var columns = CountColumns();
			var left = CalculateLeft(columns, _cells.Count);
			var top = CalculateTop(columns, _cells.Count);
			var constraints = new [] {
				cell.AtLeftOf(this, left),
				cell.AtTopOf(this, top),
			}.SelectMany(x => x.ToLayoutConstraints()).ToArray();

			AddConstraints(constraints);

			// The tuple treats the first two flattened constraints as left and top, which
			// PositionCells later rewrites.
			_cells.Add(Tuple.Create(cell, constraints[0], constraints[1]));
			
			// Called after the Add so that the row count includes the new cell.
			UpdateHeight();

			_columns = columns;

			if (!Hidden)
				cell.StartFadeAnimation(true);
		}

		public void RemoveViewModel(DeviceItemViewModel viewModel)
		{
			var cellTuple = _cells.FirstOrDefault(x => x.Item1.ViewModel.Model.Id == viewModel.Model.Id);
			if (cellTuple == null)
				return;
			// The entry leaves the list at once, so the indices of later cells are already final
			// when PositionCells runs.
			_cells.Remove(cellTuple);

			var cell = cellTuple.Item1;

			if (Hidden)
			{
				DisposeOfCell(cell);
				UpdateHeight();
				PositionCells();
			}
			else
			{
				// While the view is visible, the cell is disposed only after its fade-out ends.
				// The remaining cells then slide into their new slots and the column count is
				// recorded.
				cell.StartFadeAnimation(false, () => {
					DisposeOfCell(cell);
					UpdateHeight();
					PositionCells(true);
					_columns = CountColumns();
				});
			}
		}

		public void DisposeOfCell(DeviceCell cell)
		{
			cell.RemoveFromSuperview();
			_lifetimeManager.Deregister(cell, true);
		}

		public void UpdateHeight()
		{
			// Row count is cells divided by columns, rounded up. For example, 5 cells in 2 columns
			// give ceil(2.5) = 3 rows, or 780 points. With no cells the height becomes 0.
			_heightConstraint.Constant = CellHeight * (int)Math.Ceiling((double)_cells.Count / CountColumns());
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_lifetimeManager.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The width divided by 360, truncated and never below 1. A narrow or zero width still
		/// yields one column, which keeps the modulo and division below valid.
		/// </summary>
		int CountColumns() => (int)Math.Max(1, Bounds.Width / CellWidth);
		static int CalculateLeft(int columns, int cell) => CellWidth * (cell % columns);
		static int CalculateTop(int columns, int cell) => CellHeight * (int)((double)cell / columns);
		void PositionCells(bool animate = false)
		{
			var columns = CountColumns();
			var cells = _cells.Select((p, i) => new { Index = i, LeftConstraint = p.Item2, TopConstraint = p.Item3 });
			if (animate)
			{
				// Setting the constants through each constraint's Animator inside the animation
				// moves the cells smoothly instead of jumping.
				this.RunDisposableAnimation(context =>
				{
					foreach (var result in cells)
					{
						((NSLayoutConstraint)result.LeftConstraint.Animator).Constant = CalculateLeft(columns, result.Index);
						((NSLayoutConstraint)result.TopConstraint.Animator).Constant = CalculateTop(columns, result.Index);
					}
				});
			}
			else
			{
				foreach (var result in cells)
				{
					result.LeftConstraint.Constant = CalculateLeft(columns, result.Index);
					result.TopConstraint.Constant = CalculateTop(columns, result.Index);
				}
			}
		}

		public override void Layout()
		{
			base.Layout();

			// The height is refreshed on every layout pass, but cells are repositioned only when
			// the column count has changed.
			UpdateHeight();

			var columns = CountColumns();
			if (columns != _columns)
			{
				PositionCells();

				_columns = columns;
			}
		}
	}
}
