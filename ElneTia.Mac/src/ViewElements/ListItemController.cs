/*
 * An abstract base for list row controllers. It holds a view model that raises change
 * notifications, a weak link to the cell view that hosts the row, and a lifetime manager that
 * collects disposables through Register and Deregister. Subclasses override GetPainter to supply
 * drawing and OnCellViewSet to react when a cell is attached.
 */
using System;
using ElneTia.Client;
using ElneTia.Client.Desktop;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Interfaces;
using CoreGraphics;
using ReactiveUI;

namespace ElneTia.Mac.ViewElements
{
	public abstract class ListItemController<TViewModel> : ReactiveObject, IListItemController, IViewFor<TViewModel>, IViewFor, IActivatable, IDisposable, ILifetimeManager where TViewModel : BaseViewModel
	{
		TViewModel _viewModel;

		readonly LifetimeManager _lifetimeManager = new LifetimeManager();

		protected ListItemController(TViewModel viewModel = null)
		{
			Memory.AddRef(this);
			_viewModel = viewModel;
		}

		~ListItemController()
		{
			// Dispose(false) returns at once, so the lifetime manager is disposed only by an
			// explicit call to Dispose().
			Dispose(false);
		}

		public object Item
		{
			// ViewModel must be set before Item is read or written, because both accessors
			// dereference it.
			get { return ViewModel.GetModel(); }
			set { ViewModel.SetModel(value); }
		}

		object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (TViewModel)value; }

		public TViewModel ViewModel
		{
			get { return _viewModel; }
			// Raises PropertyChanged only when the value actually changes, which is what
			// ReactiveUI bindings on ViewModel observe.
			set { this.RaiseAndSetIfChanged(ref _viewModel, value); }
		}

		/// <summary>
		/// A weak reference, so the controller does not keep a recycled cell alive. The getter
		/// yields null once the cell has been collected.
		/// </summary>
		System.WeakReference<PaintableListCellView> _cellViewRef;

		public virtual PaintableListCellView CellView
		{
			get
			{
				if (_cellViewRef == null)
					return null;
				PaintableListCellView cellView;
				return _cellViewRef.TryGetTarget(out cellView) ? cellView : null;
			}
			set
			{
				if (value == null)
				{
					_cellViewRef = null;
				}
				else
				{
					_cellViewRef = new WeakReference<PaintableListCellView>(value);
					OnCellViewSet(value);
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposing)
				return;

			_lifetimeManager.Dispose();
		}

		public virtual Action GetPainter(CGSize size, ControlState controlState = ControlState.Normal)
		{
			// The default painter draws nothing.
			return () => { };
		}

		protected virtual void OnCellViewSet(PaintableListCellView cellView)
		{
		}

		#region ILifetimeManager

		public void Deregister(IDisposable item, bool dispose = false)
		{
			_lifetimeManager.Deregister(item, dispose);
		}

		public void Register(params IDisposable[] items)
		{
			_lifetimeManager.Register(items);
		}

		#endregion
	}
}
