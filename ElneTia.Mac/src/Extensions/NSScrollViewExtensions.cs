/*
 * Scrolls the content view to point (0,0) and, when a vertical scroller is shown, sets its knob
 * value to 0.
 */
using AppKit;

namespace ElneTia.Mac.Extensions
{
	public static class NSScrollViewExtensions
	{
		public static void ScrollToTop(this NSScrollView scrollView)
		{
			if (scrollView.HasVerticalScroller && scrollView.VerticalScroller != null)
				scrollView.VerticalScroller.FloatValue = 0;

			scrollView.ContentView.ScrollToPoint(default);
		}
	}
}
