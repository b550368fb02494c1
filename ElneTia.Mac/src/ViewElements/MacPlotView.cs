/*
 * A PlotView that ignores NeedsDisplay writes after it has been disposed. It also always redraws
 * its whole bounds rather than only the dirty rect.
 */
using AppKit;
using Foundation;
using OxyPlot;
using ElneTia;
using ObjCRuntime;
using CoreGraphics;
using OxyPlot.Axes;

namespace ElneTia.Mac.ViewElements
{
	public class MacPlotView : OxyPlot.Xamarin.Mac.PlotView
	{
		public MacPlotView()
		{
		}

		bool _isDisposed;

		public override bool NeedsDisplay
		{
			get
			{
				return base.NeedsDisplay;
			}
			set
			{
				// Late redraw requests that arrive after Dispose are dropped instead of reaching
				// the disposed native view.
				if (_isDisposed)
					return;

				base.NeedsDisplay = value;
			}
		}

		protected override void Dispose(bool disposing)
		{
			_isDisposed = true;
			base.Dispose(disposing);
		}

		public override void DrawRect(CGRect dirtyRect)
		{
			// Passes Bounds rather than dirtyRect, so every draw repaints the full plot.
			base.DrawRect(Bounds);
		}
	}
}
