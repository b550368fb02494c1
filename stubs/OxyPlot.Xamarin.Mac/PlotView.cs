// Stands in for OxyPlot.Xamarin.Mac's PlotView: a view that holds its PlotModel, attaches itself
// to it and has OxyPlot.Core update the model when the plot is invalidated. Nothing is painted.
using System;
using AppKit;

namespace OxyPlot.Xamarin.Mac
{
	public class PlotView : NSView, IPlotView
	{
		PlotModel model;

		public PlotView()
		{
		}

		public PlotModel Model
		{
			get { return model; }
			set
			{
				if (ReferenceEquals(model, value))
					return;
				((IPlotModel)model)?.AttachPlotView(null);
				model = value;
				((IPlotModel)model)?.AttachPlotView(this);
				InvalidatePlot(true);
			}
		}

		public void InvalidatePlot(bool updateData = true)
		{
			((IPlotModel)model)?.Update(updateData);
			NeedsDisplay = true;
		}

		PlotModel IPlotView.ActualModel => model;

		Model IView.ActualModel => model;

		IController IView.ActualController => null;

		OxyRect IView.ClientArea => new OxyRect(0, 0, Bounds.Width, Bounds.Height);

		void IPlotView.HideTracker()
		{
		}

		void IPlotView.ShowTracker(TrackerHitResult trackerHitResult)
		{
		}

		void IPlotView.SetClipboardText(string text)
		{
		}

		void IView.SetCursorType(CursorType cursorType)
		{
		}

		void IView.HideZoomRectangle()
		{
		}

		void IView.ShowZoomRectangle(OxyRect rectangle)
		{
		}
	}
}
