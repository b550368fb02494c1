/*
 * Draws three sensor icons into a Core Graphics context: a cadence sensor, a heart-rate monitor
 * and a power meter. Each icon is built as Bezier paths in a fixed coordinate space of about 50 by
 * 50 units and then filled. Each method uses the context it is given, or
 * UIGraphics.GetCurrentContext() when none is passed. It then saves the context state, scales the
 * transformation matrix by scaleSize and fills with the given color or Colors.White before
 * restoring the state. The methods share no state, so they can be called in any order, but a
 * drawing context must be current when no context argument is supplied.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		/// <summary>
		/// Fills the cadence sensor glyph, made of three subpaths in one path, scaled by scaleSize.
		/// </summary>
		public static void DrawCadenceSensorIcon(float scaleSize, NSColor color = null, CGContext context = null)
		{
			// A null context means the caller is drawing inside an active graphics context, and
			// that current context is used.
			if (context == null)
			{
				context = UIGraphics.GetCurrentContext ();
			}

			// Paired with RestoreState below, so the scale and fill color set here do not carry
			// into the caller's later drawing. Without it, the scale would compound each time an
			// icon is drawn into the same context.
			context.SaveState();

			// Scales the fixed design coordinates. With scaleSize 0.5, the corner point (45, 50)
			// lands at (22.5, 25), so the icon takes about half of its 50-unit design size.
			context.ScaleCTM(scaleSize, scaleSize);

			var bezierPath = new UIBezierPath();

			// First closed subpath: a curved outline whose straight edges end in a base bar from x
			// 32.22 to 45 at y 46.98 to 50.
			bezierPath.MoveTo(new CGPoint(40.33f, 46.99f));
			bezierPath.AddLineTo(new CGPoint(34.05f, 36.11f));
			bezierPath.AddLineTo(new CGPoint(34.08f, 36.09f));
			bezierPath.AddCurveToPoint(new CGPoint(35.69f, 17.82f), new CGPoint(39.63f, 31.49f), new CGPoint(40.35f, 23.3f));
			bezierPath.AddCurveToPoint(new CGPoint(17.2f, 16.22f), new CGPoint(31.03f, 12.33f), new CGPoint(22.75f, 11.61f));
			bezierPath.AddCurveToPoint(new CGPoint(15.58f, 34.49f), new CGPoint(11.64f, 20.82f), new CGPoint(10.92f, 29));
			bezierPath.AddCurveToPoint(new CGPoint(30.13f, 38.34f), new CGPoint(19.13f, 38.67f), new CGPoint(24.94f, 40.21f));
			bezierPath.AddLineTo(new CGPoint(35.06f, 46.98f));
			bezierPath.AddLineTo(new CGPoint(32.22f, 46.98f));
			bezierPath.AddLineTo(new CGPoint(32.22f, 50f));
			bezierPath.AddLineTo(new CGPoint(45f, 50f));
			bezierPath.AddLineTo(new CGPoint(45f, 46.99f));
			bezierPath.AddLineTo(new CGPoint(40.33f, 46.99f));
			bezierPath.ClosePath();
			// Second closed subpath, drawn inside the area of the first. Under the even-odd rule
			// set below, where the two overlap the area is left unfilled, which cuts the inner
			// shape out of the outline.
			bezierPath.MoveTo(new CGPoint(25.69f, 36.12f));
			bezierPath.AddLineTo(new CGPoint(25.65f, 36.12f));
			bezierPath.AddCurveToPoint(new CGPoint(15.69f, 26.28f), new CGPoint(20.15f, 36.12f), new CGPoint(15.69f, 31.71f));
			bezierPath.AddCurveToPoint(new CGPoint(25.65f, 16.43f), new CGPoint(15.69f, 20.84f), new CGPoint(20.15f, 16.43f));
			bezierPath.AddCurveToPoint(new CGPoint(35.62f, 26.28f), new CGPoint(31.16f, 16.43f), new CGPoint(35.62f, 20.84f));
			bezierPath.AddCurveToPoint(new CGPoint(32.45f, 33.48f), new CGPoint(35.62f, 29.01f), new CGPoint(34.47f, 31.61f));
			bezierPath.AddLineTo(new CGPoint(29.26f, 27.74f));
			bezierPath.AddLineTo(new CGPoint(29.26f, 27.74f));
			bezierPath.AddCurveToPoint(new CGPoint(27.25f, 22.84f), new CGPoint(30.07f, 25.84f), new CGPoint(29.18f, 23.64f));
			bezierPath.AddCurveToPoint(new CGPoint(22.3f, 24.82f), new CGPoint(25.33f, 22.03f), new CGPoint(23.11f, 22.92f));
			bezierPath.AddCurveToPoint(new CGPoint(24.3f, 29.72f), new CGPoint(21.48f, 26.72f), new CGPoint(22.38f, 28.91f));
			bezierPath.AddCurveToPoint(new CGPoint(25.25f, 29.98f), new CGPoint(24.6f, 29.84f), new CGPoint(24.92f, 29.93f));
			bezierPath.AddLineTo(new CGPoint(28.53f, 35.68f));
			bezierPath.AddLineTo(new CGPoint(28.5f, 35.69f));
			bezierPath.AddCurveToPoint(new CGPoint(25.61f, 36.12f), new CGPoint(27.56f, 35.98f), new CGPoint(26.59f, 36.12f));
			bezierPath.AddLineTo(new CGPoint(25.69f, 36.12f));
			bezierPath.ClosePath();
			// Third closed subpath, separate from the others: an arm ending in a base bar from x 5
			// to 17.61 at y 0 to 3.02.
			bezierPath.MoveTo(new CGPoint(15.49f, 13.13f));
			bezierPath.AddLineTo(new CGPoint(15.39f, 13.21f));
			bezierPath.AddCurveToPoint(new CGPoint(19.43f, 10.9f), new CGPoint(16.62f, 12.26f), new CGPoint(17.98f, 11.48f));
			bezierPath.AddLineTo(new CGPoint(14.93f, 3.03f));
			bezierPath.AddLineTo(new CGPoint(17.61f, 3.03f));
			bezierPath.AddLineTo(new CGPoint(17.61f, 0f));
			bezierPath.AddLineTo(new CGPoint(5f, 0f));
			bezierPath.AddLineTo(new CGPoint(5f, 3.02f));
			bezierPath.AddLineTo(new CGPoint(9.66f, 3.02f));
			bezierPath.AddLineTo(new CGPoint(15.49f, 13.13f));
			bezierPath.ClosePath();
			bezierPath.MiterLimit = 4;

			// Even-odd filling is what turns overlapping subpaths into holes. With the nonzero
			// rule, the result would depend on winding direction instead. The fill color falls
			// back to Colors.White when color is null.
			bezierPath.UsesEvenOddFillRule = true;
			(color ?? Colors.White).SetFill();
			bezierPath.Fill();

			// Undoes the scale applied above, restoring the context to its state at SaveState.
			context.RestoreState();


		}

		/// <summary>
		/// Fills the heart-rate glyph from two separate paths: a pulse trace and a heart outline.
		/// Both are scaled by scaleSize.
		/// </summary>
		public static void DrawHeartRateMonitorIcon(float scaleSize, NSColor color = null, CGContext context = null)
		{	
			if (context == null)
			{
				context = UIGraphics.GetCurrentContext ();
			}
			
			context.SaveState();

			context.ScaleCTM(scaleSize, scaleSize);

			// Pulse trace: a single closed polygon of straight segments running from x 11.23 to
			// 49.7, with peaks at (34.5, 10.86) and (27.31, 33.15).
			var bezier2Path = new UIBezierPath();
			bezier2Path.MoveTo(new CGPoint(34.5f, 10.86f));
			bezier2Path.AddLineTo(new CGPoint(27.28f, 25.31f));
			bezier2Path.AddLineTo(new CGPoint(21.64f, 14.28f));
			bezier2Path.AddLineTo(new CGPoint(17.41f, 20.58f));
			bezier2Path.AddLineTo(new CGPoint(11.23f, 20.58f));
			bezier2Path.AddLineTo(new CGPoint(11.23f, 24.12f));
			bezier2Path.AddLineTo(new CGPoint(19.29f, 24.12f));
			bezier2Path.AddLineTo(new CGPoint(21.22f, 21.24f));
			bezier2Path.AddLineTo(new CGPoint(27.31f, 33.15f));
			bezier2Path.AddLineTo(new CGPoint(33.85f, 20.07f));
			bezier2Path.AddLineTo(new CGPoint(35.2f, 24.12f));
			bezier2Path.AddLineTo(new CGPoint(49.7f, 24.12f));
			bezier2Path.AddLineTo(new CGPoint(49.7f, 20.58f));
			bezier2Path.AddLineTo(new CGPoint(37.74f, 20.58f));
			bezier2Path.AddLineTo(new CGPoint(34.5f, 10.86f));
			bezier2Path.ClosePath();
			bezier2Path.MiterLimit = 4;
			
			// Heart outline: a closed shape whose lower tip is at (25, 47.77). The inner edge
			// returns to (25, 42.81), which leaves a band of outline rather than a solid heart.
			var bezierPath = new UIBezierPath();
			bezierPath.MoveTo(new CGPoint(25f, 42.81f));
			bezierPath.AddLineTo(new CGPoint(7f, 25.15f));
			bezierPath.AddLineTo(new CGPoint(7.02f, 25.17f));
			bezierPath.AddCurveToPoint(new CGPoint(7.02f, 9.05f), new CGPoint(2.68f, 20.68f), new CGPoint(2.68f, 13.54f));
			bezierPath.AddLineTo(new CGPoint(7.03f, 9.04f));
			bezierPath.AddCurveToPoint(new CGPoint(22.2f, 8.78f), new CGPoint(11.14f, 4.78f), new CGPoint(17.94f, 4.66f));
			bezierPath.AddCurveToPoint(new CGPoint(22.46f, 9.04f), new CGPoint(22.29f, 8.86f), new CGPoint(22.38f, 8.95f));
			bezierPath.AddLineTo(new CGPoint(25f, 11.59f));
			bezierPath.AddLineTo(new CGPoint(27.45f, 9.07f));
			bezierPath.AddLineTo(new CGPoint(27.48f, 9.04f));
			bezierPath.AddCurveToPoint(new CGPoint(42.65f, 8.78f), new CGPoint(31.59f, 4.78f), new CGPoint(38.39f, 4.66f));
			bezierPath.AddCurveToPoint(new CGPoint(42.91f, 9.04f), new CGPoint(42.74f, 8.86f), new CGPoint(42.83f, 8.95f));
			bezierPath.AddLineTo(new CGPoint(42.94f, 9.07f));
			bezierPath.AddCurveToPoint(new CGPoint(46.17f, 17.07f), new CGPoint(45.01f, 11.21f), new CGPoint(46.17f, 14.08f));
			bezierPath.AddLineTo(new CGPoint(49.7f, 17.07f));
			bezierPath.AddLineTo(new CGPoint(49.7f, 17.03f));
			bezierPath.AddCurveToPoint(new CGPoint(45.49f, 6.61f), new CGPoint(49.7f, 13.14f), new CGPoint(48.19f, 9.41f));
			bezierPath.AddLineTo(new CGPoint(45.47f, 6.59f));
			bezierPath.AddCurveToPoint(new CGPoint(25.29f, 6.23f), new CGPoint(39.99f, 0.92f), new CGPoint(30.96f, 0.76f));
			bezierPath.AddCurveToPoint(new CGPoint(24.94f, 6.59f), new CGPoint(25.17f, 6.35f), new CGPoint(25.05f, 6.47f));
			bezierPath.AddLineTo(new CGPoint(25.06f, 6.59f));
			bezierPath.AddCurveToPoint(new CGPoint(4.89f, 6.23f), new CGPoint(19.59f, 0.92f), new CGPoint(10.56f, 0.76f));
			bezierPath.AddCurveToPoint(new CGPoint(4.53f, 6.59f), new CGPoint(4.77f, 6.35f), new CGPoint(4.65f, 6.47f));
			bezierPath.AddLineTo(new CGPoint(4.56f, 6.56f));
			bezierPath.AddCurveToPoint(new CGPoint(4.56f, 27.64f), new CGPoint(-1.12f, 12.44f), new CGPoint(-1.12f, 21.76f));
			bezierPath.AddLineTo(new CGPoint(25f, 47.77f));
			bezierPath.AddLineTo(new CGPoint(45.44f, 27.65f));
			bezierPath.AddLineTo(new CGPoint(40.44f, 27.65f));
			bezierPath.AddLineTo(new CGPoint(25f, 42.81f));
			bezierPath.ClosePath();
			bezierPath.MiterLimit = 4;

			// Each path carries its own fill rule, and even-odd only affects overlaps within one
			// path. Because the two paths are filled by separate calls, any area covered by both
			// stays painted.
			bezierPath.UsesEvenOddFillRule = true;
			bezier2Path.UsesEvenOddFillRule = true;
			(color ?? Colors.White).SetFill();
			// Both fills use the same color, so swapping these two calls gives the same pixels.
			bezier2Path.Fill();
			bezierPath.Fill();

			context.RestoreState();

		}

		/// <summary>
		/// Fills the power meter glyph, made of three subpaths in one path, scaled by scaleSize.
		/// </summary>
		public static void DrawPowerMeterIcon(float scaleSize, NSColor color = null, CGContext context = null)
		{	
			if (context == null)
			{
				context = UIGraphics.GetCurrentContext ();
			}


			// Saved before scaling so RestoreState at the end removes both the scale and the fill
			// color.
			context.SaveState();

			context.ScaleCTM(scaleSize, scaleSize);

			var bezierPath = new UIBezierPath();
			// First subpath: a small circle from four curves, spanning x 21.4 to 28.4 and y 21.6
			// to 28.6, so it is centred near (24.9, 25.1) with radius 3.5.
			bezierPath.MoveTo(new CGPoint(24.9f, 21.6f));
			bezierPath.AddCurveToPoint(new CGPoint(28.4f, 25.1f), new CGPoint(26.8f, 21.6f), new CGPoint(28.4f, 23.2f));
			bezierPath.AddCurveToPoint(new CGPoint(24.9f, 28.6f), new CGPoint(28.4f, 27f), new CGPoint(26.8f, 28.6f));
			bezierPath.AddCurveToPoint(new CGPoint(21.4f, 25.1f), new CGPoint(23f, 28.6f), new CGPoint(21.4f, 27f));
			bezierPath.AddCurveToPoint(new CGPoint(24.9f, 21.6f), new CGPoint(21.4f, 23.2f), new CGPoint(23f, 21.6f));
			bezierPath.ClosePath();
			// Second subpath: a needle-like polygon reaching up to (49.7, 8.2) and back to (30.8,
			// 31.8). The last segment is a curve whose first control point equals its start point.
			bezierPath.MoveTo(new CGPoint(30.8f, 31.8f));
			bezierPath.AddLineTo(new CGPoint(49.7f, 8.2f));
			bezierPath.AddLineTo(new CGPoint(41.7f, 8.2f));
			bezierPath.AddLineTo(new CGPoint(45.7f, 0.3f));
			bezierPath.AddLineTo(new CGPoint(31.8f, 0.3f));
			bezierPath.AddLineTo(new CGPoint(27.5f, 17f));
			bezierPath.AddLineTo(new CGPoint(35.3f, 17f));
			bezierPath.AddCurveToPoint(new CGPoint(30.8f, 31.8f), new CGPoint(35.3f, 17f), new CGPoint(29.9f, 33.4f));
			bezierPath.ClosePath();
			// Third subpath: a broken ring. Its outer edge runs from (28, 0.6) around through
			// (0.5, 22) and (49.4, 28.1), and its inner edge curves back through (4.6, 30.7) to
			// the start. This leaves the gap near the top right between x 28 and 47.9.
			bezierPath.MoveTo(new CGPoint(45.2f, 19.4f));
			bezierPath.AddCurveToPoint(new CGPoint(30.6f, 45.4f), new CGPoint(48.3f, 30.6f), new CGPoint(41.8f, 42.2f));
			bezierPath.AddCurveToPoint(new CGPoint(4.6f, 30.7f), new CGPoint(19.4f, 48.5f), new CGPoint(7.8f, 42f));
			bezierPath.AddCurveToPoint(new CGPoint(19.2f, 4.7f), new CGPoint(1.4f, 19.4f), new CGPoint(8f, 7.9f));
			bezierPath.AddCurveToPoint(new CGPoint(24.9f, 4f), new CGPoint(21.1f, 4.3f), new CGPoint(23f, 4f));
			bezierPath.AddCurveToPoint(new CGPoint(27.1f, 4.1f), new CGPoint(25.6f, 4f), new CGPoint(26.4f, 4f));
			bezierPath.AddLineTo(new CGPoint(28f, 0.6f));
			bezierPath.AddCurveToPoint(new CGPoint(0.5f, 22f), new CGPoint(14.5f, -1f), new CGPoint(2.2f, 8.5f));
			bezierPath.AddCurveToPoint(new CGPoint(21.9f, 49.5f), new CGPoint(-1.2f, 35.5f), new CGPoint(8.4f, 47.8f));
			bezierPath.AddCurveToPoint(new CGPoint(49.4f, 28.1f), new CGPoint(35.4f, 51.2f), new CGPoint(47.7f, 41.6f));
			bezierPath.AddCurveToPoint(new CGPoint(49.6f, 25f), new CGPoint(49.5f, 27.1f), new CGPoint(49.6f, 26.1f));
			bezierPath.AddCurveToPoint(new CGPoint(47.9f, 16.1f), new CGPoint(49.6f, 21.9f), new CGPoint(49f, 18.9f));
			bezierPath.AddLineTo(new CGPoint(45.2f, 19.4f));
			bezierPath.ClosePath();
			bezierPath.MiterLimit = 4;
			
			// Even-odd is set for this combined path, so any area where the ring and needle
			// subpaths overlap would be left unfilled. Fill color defaults to Colors.White when
			// color is null.
			bezierPath.UsesEvenOddFillRule = true;
			(color ?? Colors.White).SetFill();
			bezierPath.Fill();

			context.RestoreState();


		}
	}
}
