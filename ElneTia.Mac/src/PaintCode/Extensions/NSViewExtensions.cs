using AppKit;
using CoreGraphics;
using ElneTia.Extensions;
using ElneTia.Interfaces;
using Foundation;
using System.Linq;
using System;

namespace ElneTia.Mac.PaintCode.Extensions
{
	public static class NSViewExtensions
	{
		#region Animation

		/// <summary>
		/// Creates the tracking areas
		/// </summary>
		/// <param name="view">View.</param>
		/// <param name="rects">Rects.</param>
		public static void CreateTrackingAreas(this NSView view, params CGRect[] rects)
		{
			NSTrackingAreaOptions options;

			//Remove old tracking areas.
			if (view.TrackingAreas() != null)
			{
				foreach (NSTrackingArea area in view.TrackingAreas())
				{
					view.RemoveTrackingArea(area);
				}
			}

			//Add new Tracking areas
			options = NSTrackingAreaOptions.ActiveAlways | NSTrackingAreaOptions.MouseEnteredAndExited | NSTrackingAreaOptions.MouseMoved | NSTrackingAreaOptions.InVisibleRect;
			foreach (CGRect rect in rects)
			{
				// The view owns each area and receives its events. An empty rects array leaves the
				// view with no tracking areas.
				view.AddTrackingArea(new NSTrackingArea(rect, options, view, null));
			}

			//Update the tracking area if the mouse is inside the frame
			if (view.Window != null)
			{
				// Tracking areas only report crossings. The current pointer is checked once so
				// hover state matches right away, and window coordinates are converted to the
				// view's own.
				CGPoint mouseLocation = view.Window.MouseLocationOutsideOfEventStream;
				mouseLocation = view.ConvertPointFromView(mouseLocation, null);

				// Entered fires if the pointer lies in any rect, otherwise Exited. Both get a
				// blank NSEvent, so handlers must not read event fields.
				if (rects.Any(r => r.Contains(mouseLocation)))
				{
					view.MouseEntered(new NSEvent());
				}
				else
				{
					view.MouseExited(new NSEvent());
				}
			}
		}

		/// <summary>
		/// Gets the scroll view from a given View by recursively checking subviews
		/// </summary>
		/// <returns>The scroll view.</returns>
		/// <param name="view">View.</param>
		public static NSScrollView GetScrollView(this NSView view)
		{
			// Depth-first in subview order: a nested match beats later siblings. The view itself
			// is not checked. Returns null when none is found.
			foreach (NSView subview in view.Subviews)
			{
				NSScrollView scrollView = subview as NSScrollView ?? GetScrollView(subview);
				if (scrollView != null)
				{
					return scrollView;
				}
			}
			return null;
		}

		/// <summary>
		/// Runs the disposable animation.
		/// </summary>
		/// <param name="view">View for animation.</param>
		/// <param name="setupHandler">Setup handler.</param>
		/// <param name="completionHandler">Completion handler.</param>
		public static void RunDisposableAnimation(this NSView view, Action<NSAnimationContext> setupHandler, Action completionHandler = null)
		{
			// Both handlers swallow ObjectDisposedException, which covers views disposed
			// mid-animation. Any other exception is logged and rethrown.
			NSAnimationContext.RunAnimation(context =>
			{
				try
				{
					setupHandler?.Invoke(context);
				}
				catch (ObjectDisposedException)
				{
					//There was already a try but it threw some exceptions. Added this one as well for screenreturn cancel
				}
				catch (Exception exception)
				{
					AppDelegate.Accessor.Get<IFileLogger>().WriteLine($"Exception thrown during animation: {exception}", nameof(NSViewExtensions));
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
					//There was already a try but it threw some exceptions. Added this one too
				}
				catch (Exception exception)
				{
					AppDelegate.Accessor.Get<IFileLogger>().WriteLine($"Exception thrown during animation completion: {exception}", nameof(NSViewExtensions));
					throw;
				}
			});
		}

		/// <summary>
		/// Animates the alpha channel of the view.
		/// </summary>
		/// <param name="view">View.</param>
		/// <param name="alphaValue">Alpha value.</param>
		/// <param name="duration">Duration.</param>
		public static void AnimateAlpha(this NSView view, float alphaValue, double duration = 1.0, Action onCompletion = null)
		{
			// Queued on the main thread, where AppKit view changes must run. The method returns
			// before the animation starts.
			view.BeginInvokeOnMainThread(() =>
			{
				NSView viewCopy = view;
				if (viewCopy == null)
				{
					return;
				}

				viewCopy.RunDisposableAnimation(context =>
				{
					// Duration is set before the Animator proxy change, which takes the duration
					// the grouping has at that moment.
					context.Duration = duration;
					((NSView)viewCopy.Animator).AlphaValue = alphaValue;
				}, onCompletion);
			});
		}

		#endregion

		#region Frames

		public static void UpdateFrameLocation(this NSView view, CGPoint? location)
		{
			// A null location leaves the frame unchanged. Width and height are always kept.
			view.UpdateFrame(location?.X, location?.Y, null, null);
		}

		/// <summary>
		/// Updates the frame with the proposed x/y/width/height. Any values not in the parameters are left the same
		/// in the updated frame.
		/// </summary>
		/// <param name="view">So that this can be used as an extension method</param>
		/// <param name="x">The new x location</param>
		/// <param name="y">The new y location</param>
		/// <param name="width">The new width</param>
		/// <param name="height">The new height</param>
		private static void UpdateFrame(this NSView view, nfloat? x, nfloat? y, nfloat? width, nfloat? height)
		{
			// Each null part keeps its current value. Frame (10, 20, 100, 50) with only x = 5
			// becomes (5, 20, 100, 50).
			nfloat newX = x.HasValue ? x.Value : view.Frame.GetMinX();
			nfloat newY = y.HasValue ? y.Value : view.Frame.GetMinY();
			nfloat newWidth = width.HasValue ? width.Value : view.Frame.Width;
			nfloat newHeight = height.HasValue ? height.Value : view.Frame.Height;

			view.Frame = new CGRect(newX, newY, newWidth, newHeight);
		}

		#endregion
	}
}
