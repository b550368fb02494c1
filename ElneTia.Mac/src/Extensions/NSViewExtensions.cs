/*
 * View helpers: remove a view's own constraints, or re-add the view to its superview above or
 * below its siblings; a view with no superview is left unchanged.
 */
using AppKit;

namespace ElneTia.Mac.Extensions
{
	public static class NSViewExtensions
	{
		public static void ClearConstraints(this NSView view)
		{
			view.RemoveConstraints(view.Constraints);
		}

		public static void BringToFront(this NSView view) =>
			view.Superview?.AddSubview(view,NSWindowOrderingMode.Above,null);

		public static void SendToBack(this NSView view) =>
			view.Superview?.AddSubview(view, NSWindowOrderingMode.Below,null);
	}
}
