/*
 * Abstract view controller that maps shown items to child view controllers, kept as
 * item–controller pairs. Show finds or creates the controller for an item, adds and lays out its
 * view to fill the region, and makes it active. The controller is the item itself if it is an
 * IViewController, otherwise one from ControllerCreator. Remove detaches one pair and runs the
 * disappear callbacks. RemoveAll detaches every controller, disposes the ones marked disposable
 * and hides the region. Subclasses change placement, layout and the active controller after
 * removal through the virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElneTia.Client.Desktop;
using IViewController = ElneTia.Mac.ViewControllers.IViewController;

namespace ElneTia.Mac.Regions
{
	using Controls.Base;
	using Extensions;
	using ViewControllers;

	/// <summary>
	/// Desktop Region
	/// </summary>
	public abstract class Region : ViewController
	{
		/// <summary>
		/// Gets whether or not the region allows reseting of the viewmodels
		/// </summary>
		protected virtual bool AllowResettingViewModels => true;

		public IRegionViewControllerCreator ControllerCreator { get; set; }

		/// <summary>
		/// Returns an array copy, so callers can iterate while the region changes its children.
		/// </summary>
		protected IViewController[] Controllers => _controllers.Select(p => p.Item2).ToArray();

		public IViewController ActiveController { get; private set; }

		/// <summary>
		/// Items are matched by reference. Lookups use SingleOrDefault, which relies on each item
		/// appearing once. GetOrCreateControllerFor keeps that true by reusing an existing pair.
		/// </summary>
		private readonly List<Tuple<object, IViewController>> _controllers = new List<Tuple<object, IViewController>>();

		public object[] Items => _controllers.Select(p => p.Item1).ToArray();

		public bool Contains(IViewController controller)
		{
			if (controller == null)
			{
				throw new ArgumentNullException("controller");
			}

			return _controllers.Any(p => p.Item2 == controller);
		}

		public IViewController GetController(object item)
		{
			return _controllers.SingleOrDefault(p => p.Item1 == item)?.Item2;
		}

		public object GetItem(IViewController controller)
		{
			return _controllers.SingleOrDefault(p => p.Item2 == controller)?.Item1;
		}

		protected virtual void LayoutChildView(View view)
		{
			view.TranslatesAutoresizingMaskIntoConstraints = false;
			View.AddConstraints(view.SameAs(View));
		}

		public virtual void RemoveAll()
		{
			if (!_controllers.Any())
			{
				return;
			}

			// Uses the virtual RemoveChildViewController so subclass bookkeeping runs. Unlike
			// Remove, it makes no WillDisappear or DidDisappear calls and does not reset
			// ActiveController.
			foreach (var controller in Controllers)
			{
				RemoveChildViewController(controller);

				// these controllers don't appear in cached RideControllers etc., so manually dispose for them.
				if (controller is IDisposableViewController && controller is IDisposable)
					(controller as IDisposable).Dispose();
			}

			_controllers.Clear();

			// Hides the region itself after its children are gone.
			View.Hidden = true;
		}

		public virtual void Remove(object item, Action<IViewController> onComplete = null)
		{
			var c = _controllers.SingleOrDefault(p => p.Item1 == item);
			// An unknown item is ignored and onComplete is not called.
			if (c == null)
			{
				return;
			}

			_controllers.Remove(c);
			var controller = c.Item2;
			RemoveChildViewController(controller);
			controller.WillDisappear();

			// NOTE: we need to disappear the view and really call OnDisappear because
			// if the view is reused later it will look for this to know
			// that it needs to show
			controller.View.Hidden = true;
			controller.DidDisappear();

			// change the activestate to nothing
			ActiveController = GetActiveController();

			// onComplete receives the controller after it has been detached and hidden.
			onComplete?.Invoke(controller);
		}

		protected virtual IViewController GetActiveController()
		{
			// The base region has no active controller after a removal. ModalRegion overrides
			// this.
			return null;
		}

		public virtual void Show(object item)
		{
			var controller = GetOrCreateControllerFor(item);
			controller.WillAppear();
			controller.View.BringToFront();
			// Unhides both the child view and the region in one assignment.
			controller.View.Hidden = View.Hidden = false;
			controller.DidAppear();

			ActiveController = controller;
		}

		public override void AddChildViewController(IViewController child)
		{
			base.AddChildViewController(child);
			AddChildView(child.View);
			LayoutChildView(child.View);
			// PresentingViewController is set after the view is added and laid out, and cleared
			// again in RemoveChildViewController.
			child.PresentingViewController = this;
		}

		protected virtual void AddChildView(View view)
		{
			View.AddSubview(view);
		}

		public override void RemoveChildViewController(IViewController child)
		{
			base.RemoveChildViewController(child);
			child.View.RemoveFromSuperview();
			child.PresentingViewController = null;
		}

		protected virtual IViewController GetOrCreateControllerFor(object item)
		{
			var existing = GetController(item);
			if (existing != null)
			{
				return existing;
			}

			// The pair is recorded before AddChildViewController, so the hooks it calls can
			// already find the item.
			var controller = (item as IViewController) ?? CreateControllerFor(item);
			_controllers.Add(new Tuple<object, IViewController>(item, controller));

			AddChildViewController(controller);
			return controller;
		}

		protected virtual IViewController CreateControllerFor(object item)
		{
			var controller = ControllerCreator?.GetOrCreateFor(item);
			if (controller == null)
			{
				// Throws when there is no ControllerCreator or it returns null.
				throw new InvalidOperationException($"Unable to find a controller for item type {item.GetType().Name}");
			}

			var modeledController = controller as IModeledViewController;
			if (modeledController != null)
			{
				// The item replaces the view model when resetting is allowed or the controller has
				// none. An item that is not a ViewModel sets it to null.
				if (AllowResettingViewModels || modeledController.ViewModel == null)
				{
					modeledController.ViewModel = item as ViewModel;
				}
			}

			return controller;
		}
	}
}
