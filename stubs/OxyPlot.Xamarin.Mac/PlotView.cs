// Stands in for OxyPlot.Xamarin.Mac's PlotView: a view that holds its PlotModel, attaches itself
// to it, has OxyPlot.Core update the model when the plot is invalidated and lay it out (axes, plot
// area) when drawn, and hands mouse moves to OxyPlot's controller. Nothing is painted.
using System;
using System.Collections.Generic;
using AppKit;
using CoreGraphics;

namespace OxyPlot.Xamarin.Mac
{
	public class PlotView : NSView, IPlotView
	{
		PlotModel model;
		readonly PlotController controller = new PlotController();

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

		/// <summary>
		/// Lays the model out through a render context whose drawing calls do nothing, so the view
		/// stays blank, where OxyPlot.Xamarin.Mac paints the plot with Core Graphics.
		/// </summary>
		public override void DrawRect(CGRect dirtyRect)
		{
			((IPlotModel)model)?.Render(new RenderContext(), new OxyRect(0, 0, Bounds.Width, Bounds.Height));
		}

		public override void MouseMoved(NSEvent theEvent) => controller.HandleMouseMove(this, ToMouseEventArgs(theEvent));

		public override void MouseEntered(NSEvent theEvent) => controller.HandleMouseEnter(this, ToMouseEventArgs(theEvent));

		public override void MouseExited(NSEvent theEvent) => controller.HandleMouseLeave(this, ToMouseEventArgs(theEvent));

		OxyMouseEventArgs ToMouseEventArgs(NSEvent theEvent)
		{
			var point = ConvertPointFromView(theEvent.LocationInWindow, null);
			return new OxyMouseEventArgs { Position = new ScreenPoint(point.X, Bounds.Height - point.Y) };
		}

		PlotModel IPlotView.ActualModel => model;

		Model IView.ActualModel => model;

		IController IView.ActualController => controller;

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
	
		/// <summary>Lays the model out without painting; text is measured by font size and length.</summary>
		class RenderContext : RenderContextBase
		{
			int clips;

			public override int ClipCount => clips;

			public override void DrawLine(IList<ScreenPoint> points, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
			{
			}

			public override void DrawPolygon(IList<ScreenPoint> points, OxyColor fill, OxyColor stroke, double thickness, EdgeRenderingMode edgeRenderingMode, double[] dashArray, LineJoin lineJoin)
			{
			}

			public override void DrawText(ScreenPoint p, string text, OxyColor fill, string fontFamily, double fontSize, double fontWeight, double rotation, HorizontalAlignment halign, VerticalAlignment valign, OxySize? maxSize)
			{
			}

			/// <summary>
			/// Text is sized without a font: each character is 0.6 of the font size wide and the
			/// line is 1.2 of it high, so "Watts" at size 10 measures 30 by 12, where the library
			/// measures with the real font.
			/// </summary>
			public override OxySize MeasureText(string text, string fontFamily, double fontSize, double fontWeight) =>
				new OxySize((text?.Length ?? 0) * fontSize * 0.6, fontSize * 1.2);

			public override void PushClip(OxyRect clippingRectangle) => clips++;

			public override void PopClip() => clips--;
		}
	}
}
