/*
 * Shows a stack of view controllers in a white panel pinned to the right edge of a
 * half-transparent overlay. The panel slides in by animating its right constraint constant from
 * the panel width down to 0, and slides out the reverse way. Each shown item is pushed onto
 * _controllers. OnChildTakeControl keeps only the top child visible and switches the close button
 * between back and close. Removing the last controller, or calling RemoveAll while visible, waits
 * for the slide-out before the controllers are torn down. A static semaphore and the
 * _transitioning flag allow one slide at a time, and Show during a slide retries once after 500
 * ms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.ViewControllers;
using ElneTia.Mac.ViewElements;
using ReactiveUI;
using ElneTia.Client.Desktop;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.Views;

namespace ElneTia.Mac.Regions
{
	public class ModalRegion : Region
	{
		public IModalView ChildModalView { get; private set; }

		/// <summary>
		/// Emits true when the overlay is unhidden and false when it is hidden, by negating
		/// HiddenChanged.
		/// </summary>
		public IObservable<bool> Shown => _overlay.HiddenChanged.Select(x => !x);

		private readonly View _contentView = new View
		{
			BackgroundColor = Colors.White,
			TranslatesAutoresizingMaskIntoConstraints = false,
			WantsLayer = true,
		};

		private readonly OverlayView _overlay = new OverlayView(false)
		{
			BackgroundColor = Colors.Black.ColorWithAlpha(0.5f),
			Hidden = true,
			TranslatesAutoresizingMaskIntoConstraints = false,
		};

		private readonly CloseModalButton _closeButton = new CloseModalButton
		{
			TranslatesAutoresizingMaskIntoConstraints = false
		};

		private readonly NSLayoutConstraint _contentRightConstraint;
		private readonly NSLayoutConstraint _contentWidthConstraint;

		public Subject<Unit> ShowComplete { get; } = new Subject<Unit>();

		/// <summary>
		/// Static, so it is shared by every ModalRegion instance. Its single count lets only one
		/// slide run across all of them. Each slide takes it before animating and releases it in
		/// the completion handler.
		/// </summary>
		private static readonly Semaphore SyncLock = new Semaphore(initialCount: 1, maximumCount: 1);

		/// <summary>
		/// Kept alongside the base item pairs, in the order controllers were added. The last entry
		/// is the top of the stack.
		/// </summary>
		private readonly List<IViewController> _controllers = new List<IViewController>();
		private NSLayoutConstraint _widthConstraint;
		private bool _transitioning;
		private bool _visible;

		/// <summary>
		/// contentWidth is both the starting panel width and the starting right constraint
		/// constant. That puts the panel just past the overlay's right edge until SlideIn sets the
		/// constant to 0.
		/// </summary>
		public ModalRegion(float contentWidth = 500)
		{
			_closeButton.Activated += (s, e) =>
			{
				// when activated, go back if we can
				var lastItem = (_controllers.LastOrDefault() as IModeledViewController)?.ViewModel;
				// If the top view model is an ICloseInterceptor and Intercept returns true, the
				// click does nothing else.
				if (((lastItem as ICloseInterceptor)?.Intercept() ?? false))
				{
					return;
				}

				// if we can close the modal, remove it
				if (_controllers.Count > 1)
				{
					// With more than one controller, only the top one is popped. A single
					// controller clears the whole region, which slides the panel out.
					Remove(lastItem);
				}
				else
				{
					RemoveAll();
				}

			};

			// A click on the overlay clears the whole stack, even when several controllers are
			// stacked.
			_overlay.Clicked.Subscribe(_ =>
			{
				// when clicked, close
				RemoveAll();
			});

			// set up content view
			_overlay.AddSubview(_contentView);
			_overlay.AddConstraints(
				_contentView.WithSameTop(_overlay),
				_contentView.WithSameBottom(_overlay));

			// Both constraints are kept because the slides and OnChildTakeControl rewrite their
			// constants later.
			_overlay.AddConstraint((_contentWidthConstraint = _contentView.Width().EqualTo(contentWidth).ToLayoutConstraints().Single()));
			_overlay.AddConstraint((_contentRightConstraint = _contentView.AtRightOf(_overlay, contentWidth).ToLayoutConstraints().Single()));

			// set up back button
			_contentView.AddSubview(_closeButton);
			_contentView.AddConstraints(
				_closeButton.WithSameLeft(_contentView),
				_closeButton.AtTopOf(_contentView, 42));
		}

		protected override void LoadView()
		{
			View = _overlay;
		}

		public bool SlideIn()
		{
			// Returns false with no change if the panel is already shown or mid-slide. ShowItem
			// ignores this result.
			if (_visible || _transitioning)
			{
				return false;
			}

			var sw = System.Diagnostics.Stopwatch.StartNew();

			SyncLock.WaitOne();
			_transitioning = true;
			// The overlay is unhidden before the animation so the panel is visible while it moves
			// in.
			View.Hidden = false; // You can unhide the view and let it begin rendering.
			RunDisposableAnimation(context =>
			{
				context.Duration = 0.1f;

				// animate the content view in
				((NSLayoutConstraint)_contentRightConstraint.Animator).Constant = 0;
			}, () =>
			{
				// Releases the semaphore, marks the region visible and emits ShowComplete. It then
				// relies on ChildModalView having been set by an IModalView child in
				// OnChildTakeControl.
				SyncLock.Release();
				_transitioning = false;
				_visible = true;
				ShowComplete.OnNext(Unit.Default);
				ChildModalView.Shown.OnNext(true);

				sw.Stop();
			});



			return true;
		}

		public bool SlideOut(Action onComplete = null, bool animate = true)
		{
			// When this returns false, onComplete is never invoked, so a removal passed in as the
			// callback does not run.
			if (!_visible || _transitioning)
			{
				return false;
			}

			// The unanimated path moves and hides the panel at once. It skips the semaphore
			// and the Shown(false) notification.
			if (!animate)
			{
				// A constant equal to the panel width puts the panel back off screen, ready for
				// the next SlideIn.
				_contentRightConstraint.Constant = _contentWidthConstraint.Constant;
				onComplete?.Invoke();
				View.Hidden = true;
				_visible = false;

				return true;
			}


			var sw = Stopwatch.StartNew();
			SyncLock.WaitOne();
			_transitioning = true;

			RunDisposableAnimation(context =>
			{
				context.Duration = 0.1f;

				// animate the content off
				((NSLayoutConstraint)_contentRightConstraint.Animator).Constant = _contentWidthConstraint.Constant;
			}, () =>
			{
				SyncLock.Release();
				// onComplete, such as base.RemoveAll, runs before the overlay is hidden and the
				// flags are cleared.
				onComplete?.Invoke();
				View.Hidden = true;
				_transitioning = false;
				_visible = false;
				ChildModalView.Shown.OnNext(false);
			});

			return true;
		}

		public override void Show(object item)
		{
			// During a slide, ShowItem is deferred once by 500 ms on the main-thread scheduler and
			// does not check again. If the slide is still running then, base.Show still adds the
			// item but SlideIn returns false.
			if (!_transitioning)
			{
				ShowItem(item);
			}
			else
			{
				Observable.Timer(TimeSpan.FromMilliseconds(500))
					.ObserveOn(RxApp.MainThreadScheduler)
					.Subscribe(_ => ShowItem(item));
			}
		}

		private void ShowItem(object item)
		{
			base.Show(item);
			SlideIn();
		}

		public override void Remove(object item, Action<IViewController> onComplete = null)
		{
			// Removing the last controller while shown waits for the slide-out and removes it
			// afterwards. An item the region does not hold closes nothing.
			if (_visible && _controllers.Count == 1 && GetController(item) != null)
			{
				SlideOut(() => base.Remove(item, onComplete));
			}
			else
			{
				base.Remove(item, onComplete);
			}
		}

		public override void RemoveChildViewController(IViewController child)
		{
			// The local stack is updated first so the next lines see the new top.
			// OnChildTakeControl then unhides it and resizes the panel to it.
			_controllers.Remove(child);
			base.RemoveChildViewController(child);

			// get back button visibility
			var lastController = _controllers.LastOrDefault();
			if (lastController != null)
			{
				OnChildTakeControl(lastController);
			}
		}

		public override void RemoveAll()
		{
			if (_visible)
			{
				// base.RemoveAll is passed as the completion, so controllers are torn down only
				// once the panel is off screen.
				SlideOut(base.RemoveAll);
			}
			else
			{
				base.RemoveAll();
			}
		}

		protected override void AddChildView(View view)
		{
			// Each child is inserted below the close button so the button stays on top.
			_contentView.AddSubview(view, NSWindowOrderingMode.Below, _closeButton);
		}

		public override void AddChildViewController(IViewController child)
		{
			base.AddChildViewController(child);
			_controllers.Add(child);
			OnChildTakeControl(child);
		}

		protected override void LayoutChildView(View view)
		{
			view.TranslatesAutoresizingMaskIntoConstraints = false;
			// The child fills the panel.
			_contentView.AddConstraints(view.SameAs(_contentView));
		}

		private void OnChildTakeControl(IViewController child)
		{
			child.View.Hidden = false;
			// Back mode applies only when there is a controller underneath to return to.
			_closeButton.IsBackEnabled = _controllers.Count > 1;

			var index = _controllers.IndexOf(child);
			// Only the controller directly below is hidden. Deeper ones were hidden when they were
			// covered earlier.
			var lastModal = index > 0 ? _controllers[index - 1] : null;
			if (lastModal != null)
			{
				lastModal.View.Hidden = true;
			}

			// Only one child width constraint is kept at a time, so the previous one is removed
			// before a new one is added.
			if (_widthConstraint != null)
			{
				_contentView.RemoveConstraint(_widthConstraint);
			}

			if (child.View is IModalView modal)
			{
				// size the modal to the given width
				_contentView.AddConstraint(
					(_widthConstraint = child.View.Width().EqualTo((float)modal.ModalWidth).ToLayoutConstraints().Single()));

				// realign child view controller
				_contentRightConstraint.Constant = _contentRightConstraint.Constant > 0 ? modal.ModalWidth : 0;
				_contentWidthConstraint.Constant = modal.ModalWidth;
				ChildModalView = modal;
			}
		}

		protected override IViewController GetActiveController()
		{
			// The top of the stack becomes ActiveController after a removal.
			return _controllers.LastOrDefault();
		}

		/// <summary>
		/// Runs an NSAnimationContext animation. An ObjectDisposedException in either handler is
		/// swallowed. Any other exception is written to the file logger and rethrown.
		/// </summary>
		private void RunDisposableAnimation(Action<NSAnimationContext> setupHandler, Action completionHandler)
		{
			NSAnimationContext.RunAnimation(context =>
			{
				try
				{
					setupHandler?.Invoke(context);
				}
				catch (ObjectDisposedException)
				{
					// object was disposed, do nothing
				}
				catch (Exception e)
				{
					AppDelegate.Accessor.Get<Interfaces.IFileLogger>().WriteLine($"Exception thrown during animation: {e}", nameof(ModalRegion));
					throw;
				}
			}, () =>
			{
				try
				{
					completionHandler?.Invoke();
				}
				catch (ObjectDisposedException)
				{
					// object was disposed, do nothing
				}
				catch (Exception e)
				{
					AppDelegate.Accessor.Get<Interfaces.IFileLogger>().WriteLine($"Exception thrown during animation completion: {e}", nameof(ModalRegion));
					throw;
				}
			});
		}
	}
}
