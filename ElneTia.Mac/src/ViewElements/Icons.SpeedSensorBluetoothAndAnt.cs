/*
 * Draws three fixed vector icons by building UIBezierPath outlines from hard-coded coordinates and
 * filling them with one color, or Colors.White when none is given. The speed-sensor drawing takes
 * a scale factor and an optional context, and wraps its work in SaveState/RestoreState so the
 * scaling ends with the call. The Bluetooth and ANT drawings take no scale or context and draw in
 * whatever transform is already active. The methods share no state and can be called in any order.
 */
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode.Base;


namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		//Sensors Images 
		//// Sensors Drawings
		public static void DrawSpeedSensorIcon(float scaleSize, NSColor color = null, CGContext context = null)
		{
			// A null context means the method works on whatever UIGraphics.GetCurrentContext
			// returns; passing one applies the scale to that context instead.
			if (context == null)
			{
				context = UIGraphics.GetCurrentContext();
			}
			// Saving first lets the matching RestoreState at the end undo the scale; without the
			// pair each call would multiply the shared context's CTM, so two calls at 0.5 would
			// leave later drawing at 0.25.
			context.SaveState();
			// The scale is uniform and set before any path is built, so every coordinate below is
			// multiplied by scaleSize: with 0.5 the point (33.27, 1.66) lands at (16.635, 0.83),
			// and a scaleSize of 0 collapses the icon to nothing.
			context.ScaleCTM(scaleSize, scaleSize);

			// Eight separate closed subpaths, each started by MoveTo and ended by ClosePath, go
			// into this one path so a single Fill paints them all.
			var combinedShape = new UIBezierPath();
			combinedShape.MoveTo(new CGPoint(8.71f, 38.28f));
			combinedShape.AddLineTo(new CGPoint(5.78f, 40.28f));
			combinedShape.AddLineTo(new CGPoint(5.81f, 40.31f));
			combinedShape.AddCurveToPoint(new CGPoint(8.17f, 42.84f), new CGPoint(6.53f, 41.21f), new CGPoint(7.32f, 42.06f));
			combinedShape.AddLineTo(new CGPoint(10.3f, 40));
			combinedShape.AddLineTo(new CGPoint(10.32f, 40.02f));
			combinedShape.AddCurveToPoint(new CGPoint(8.81f, 38.4f), new CGPoint(9.79f, 39.51f), new CGPoint(9.28f, 38.97f));
			// This point repeats the subpath's start, so the ClosePath after it adds no visible
			// segment.
			combinedShape.AddLineTo(new CGPoint(8.71f, 38.28f));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(17.88f, 5));
			combinedShape.AddLineTo(new CGPoint(17.91f, 4.99f));
			combinedShape.AddCurveToPoint(new CGPoint(31.75f, 4.87f), new CGPoint(22.38f, 3.36f), new CGPoint(27.26f, 3.32f));
			combinedShape.AddLineTo(new CGPoint(33.27f, 1.66f));
			combinedShape.AddLineTo(new CGPoint(33.27f, 1.66f));
			// Although both control points have negative y, the curve itself stays above zero: at
			// t = 0.5 its y is (1.81 + 3·-0.33 + 3·-0.28 + 1.66) / 8 ≈ 0.21.
			combinedShape.AddCurveToPoint(new CGPoint(16.33f, 1.81f), new CGPoint(27.79f, -0.33f), new CGPoint(21.78f, -0.28f));
			combinedShape.AddLineTo(new CGPoint(17.88f, 5));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(3.92f, 25.18f));
			combinedShape.AddLineTo(new CGPoint(0.37f, 24.87f));
			combinedShape.AddLineTo(new CGPoint(0.37f, 24.82f));
			combinedShape.AddCurveToPoint(new CGPoint(0.82f, 29.51f), new CGPoint(0.37f, 26.39f), new CGPoint(0.52f, 27.97f));
			combinedShape.AddLineTo(new CGPoint(4.24f, 28.45f));
			combinedShape.AddLineTo(new CGPoint(4.24f, 28.43f));
			combinedShape.AddCurveToPoint(new CGPoint(3.92f, 25.13f), new CGPoint(4.04f, 27.34f), new CGPoint(3.94f, 26.24f));
			combinedShape.AddLineTo(new CGPoint(3.92f, 25.18f));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(8.35f, 12));
			combinedShape.AddLineTo(new CGPoint(8.38f, 11.96f));
			combinedShape.AddCurveToPoint(new CGPoint(14.18f, 6.83f), new CGPoint(9.98f, 9.91f), new CGPoint(11.95f, 8.17f));
			combinedShape.AddLineTo(new CGPoint(12.5f, 3.69f));
			combinedShape.AddLineTo(new CGPoint(12.37f, 3.77f));
			combinedShape.AddCurveToPoint(new CGPoint(5.34f, 10.1f), new CGPoint(9.64f, 5.41f), new CGPoint(7.25f, 7.56f));
			combinedShape.AddLineTo(new CGPoint(8.35f, 12));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(6.36f, 34.74f));
			combinedShape.AddLineTo(new CGPoint(6.33f, 34.68f));
			combinedShape.AddCurveToPoint(new CGPoint(5.4f, 32.69f), new CGPoint(5.98f, 34.03f), new CGPoint(5.67f, 33.37f));
			combinedShape.AddLineTo(new CGPoint(2, 33.54f));
			combinedShape.AddLineTo(new CGPoint(1.96f, 33.43f));
			combinedShape.AddCurveToPoint(new CGPoint(3.35f, 36.55f), new CGPoint(2.35f, 34.5f), new CGPoint(2.81f, 35.54f));
			combinedShape.AddLineTo(new CGPoint(6.36f, 34.74f));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(0.76f, 20.64f));
			combinedShape.AddLineTo(new CGPoint(4.28f, 21));
			combinedShape.AddLineTo(new CGPoint(4.3f, 20.88f));
			combinedShape.AddCurveToPoint(new CGPoint(6.2f, 15.38f), new CGPoint(4.68f, 18.96f), new CGPoint(5.31f, 17.11f));
			combinedShape.AddLineTo(new CGPoint(3.1f, 13.7f));
			combinedShape.AddLineTo(new CGPoint(3.05f, 13.8f));
			combinedShape.AddCurveToPoint(new CGPoint(0.76f, 20.64f), new CGPoint(1.95f, 15.95f), new CGPoint(1.18f, 18.26f));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(12.42f, 46.06f));
			combinedShape.AddLineTo(new CGPoint(12.37f, 46.03f));
			// This curve and the one after it mirror each other about y = 46.06, with control
			// points 4.94 above (y 51) and 4.94 below (y 41.12), so together they close a
			// symmetric lens from x 12.37 to 38.37.
			combinedShape.AddCurveToPoint(new CGPoint(38.37f, 46.03f), new CGPoint(20.32f, 51), new CGPoint(30.42f, 51));
			combinedShape.AddLineTo(new CGPoint(38.37f, 46.09f));
			combinedShape.AddCurveToPoint(new CGPoint(12.37f, 46.09f), new CGPoint(30.42f, 41.12f), new CGPoint(20.32f, 41.12f));
			combinedShape.AddLineTo(new CGPoint(12.42f, 46.06f));
			combinedShape.ClosePath();
			combinedShape.MoveTo(new CGPoint(27.87f, 29.82f));
			combinedShape.AddLineTo(new CGPoint(27.88f, 29.81f));
			combinedShape.AddCurveToPoint(new CGPoint(20.03f, 27.86f), new CGPoint(25.17f, 31.44f), new CGPoint(21.66f, 30.56f));
			combinedShape.AddCurveToPoint(new CGPoint(21.99f, 20.01f), new CGPoint(18.4f, 25.15f), new CGPoint(19.28f, 21.63f));
			// The second control point coincides with the end point (39.47, 16.24), and the next
			// curve begins with its first control point there too, so the outline meets at a sharp
			// tip rather than a smooth turn.
			combinedShape.AddCurveToPoint(new CGPoint(39.47f, 16.24f), new CGPoint(24.7f, 18.39f), new CGPoint(39.47f, 16.24f));
			combinedShape.AddCurveToPoint(new CGPoint(27.87f, 29.82f), new CGPoint(39.47f, 16.24f), new CGPoint(30.57f, 28.21f));
			combinedShape.ClosePath();
			// Miter limit only affects stroking; these paths are only filled, so it does not
			// change the output.
			combinedShape.MiterLimit = 4;
			// Under even-odd filling any area covered an even number of times by the subpaths is
			// left unpainted, so nested or overlapping subpaths come out as holes rather than
			// solid areas.
			combinedShape.UsesEvenOddFillRule = true;

			// Kept as its own path but filled with the same color right after combinedShape, so
			// the two read as one icon.
			var speedArc = new UIBezierPath();
			speedArc.MoveTo(new CGPoint(37.12f, 3.47f));
			speedArc.AddLineTo(new CGPoint(35.64f, 6.69f));
			speedArc.AddLineTo(new CGPoint(35.63f, 6.68f));
			// The control points here and on the return curve below reach x 49.11 and 52.31,
			// further out than any others in this method, so this path decides how much room the
			// scaled icon needs on that side.
			speedArc.AddCurveToPoint(new CGPoint(43.31f, 35.37f), new CGPoint(45.67f, 12.48f), new CGPoint(49.11f, 25.33f));
			speedArc.AddCurveToPoint(new CGPoint(39.72f, 39.98f), new CGPoint(42.34f, 37.06f), new CGPoint(41.12f, 38.62f));
			speedArc.AddLineTo(new CGPoint(41.88f, 42.78f));
			speedArc.AddLineTo(new CGPoint(41.86f, 42.8f));
			speedArc.AddCurveToPoint(new CGPoint(43.07f, 8.14f), new CGPoint(51.77f, 33.56f), new CGPoint(52.31f, 18.05f));
			speedArc.AddCurveToPoint(new CGPoint(37.03f, 3.42f), new CGPoint(41.32f, 6.26f), new CGPoint(39.28f, 4.67f));
			speedArc.AddLineTo(new CGPoint(37.12f, 3.47f));
			speedArc.ClosePath();
			speedArc.MiterLimit = 4;
			speedArc.UsesEvenOddFillRule = true;

			(color ?? Colors.White).SetFill();

			// Both fills run after SetFill and before RestoreState, so they use the chosen color
			// and the scaled transform.
			combinedShape.Fill();
			speedArc.Fill();

			// Restoring returns the saved context to the transform and fill color it had before
			// the call.
			context.RestoreState();
		}

		/// <summary>
		/// PaintCode Canvas for Bluetooth
		/// </summary>
		public static void DrawBluetoothIcon(NSColor color = null)
		{
			// Nothing here scales, translates or saves state: the outline runs from x 0 to 10.5
			// and y 0.74 to 21.54 in the current user space, so the caller must set up any
			// transform first.
			var bluetooth = new UIBezierPath();
			bluetooth.MoveTo(new CGPoint(10.5f, 7.04f));
			bluetooth.AddLineTo(new CGPoint(4.47f, 0.74f));
			bluetooth.AddLineTo(new CGPoint(4.47f, 9.04f));
			bluetooth.AddLineTo(new CGPoint(1.21f, 5.57f));
			bluetooth.AddLineTo(new CGPoint(0f, 6.83f));
			bluetooth.AddLineTo(new CGPoint(4.12f, 11.14f));
			bluetooth.AddLineTo(new CGPoint(0f, 15.5f));
			bluetooth.AddLineTo(new CGPoint(1.21f, 16.76f));
			bluetooth.AddLineTo(new CGPoint(4.47f, 13.29f));
			bluetooth.AddLineTo(new CGPoint(4.47f, 21.54f));
			bluetooth.AddLineTo(new CGPoint(10.5f, 15.29f));
			bluetooth.AddLineTo(new CGPoint(6.53f, 11.14f));
			bluetooth.AddLineTo(new CGPoint(10.5f, 7.04f));
			// Repeats the point just reached, adding a zero-length segment before the close; the
			// filled area is unchanged.
			bluetooth.AddLineTo(new CGPoint(10.5f, 7.04f));
			bluetooth.ClosePath();
			// This triangle and the next lie wholly inside the outer outline, so the even-odd rule
			// cuts them out as holes.
			bluetooth.MoveTo(new CGPoint(6.18f, 5.05f));
			bluetooth.AddLineTo(new CGPoint(8.09f, 7.04f));
			bluetooth.AddLineTo(new CGPoint(6.18f, 9.04f));
			bluetooth.AddLineTo(new CGPoint(6.18f, 5.05f));
			// Another zero-length segment; the triangle is already back at its start.
			bluetooth.AddLineTo(new CGPoint(6.18f, 5.05f));
			bluetooth.ClosePath();
			bluetooth.MoveTo(new CGPoint(8.09f, 15.29f));
			bluetooth.AddLineTo(new CGPoint(6.18f, 17.28f));
			bluetooth.AddLineTo(new CGPoint(6.18f, 13.29f));
			bluetooth.AddLineTo(new CGPoint(8.09f, 15.29f));
			// Zero-length again, so ClosePath adds nothing visible.
			bluetooth.AddLineTo(new CGPoint(8.09f, 15.29f));
			bluetooth.ClosePath();
			bluetooth.MiterLimit = 4;
			bluetooth.UsesEvenOddFillRule = true;

			(color ?? Colors.White).SetFill();

			// Because this method neither saves nor restores state, the fill color set above stays
			// on the current context after it returns.
			bluetooth.Fill();
		}

		/// <summary>
		/// PaintCode Canvas Drawing for ANT
		/// </summary>
		public static void DrawAntIcon(NSColor color = null)
		{
			// A single closed subpath traces the whole shape, its rounded parts made of cubic
			// curves joined by short straight links; unscaled, its points lie between about x 0.83
			// and 21.47 and y 0.46 and 20.91.
			var combinedShape = new UIBezierPath();
			combinedShape.MoveTo(new CGPoint(9.99f, 12.18f));
			combinedShape.AddCurveToPoint(new CGPoint(12.58f, 9.5f), new CGPoint(10.55f, 11.04f), new CGPoint(11.46f, 10.1f));
			// This line ends where the previous curve ended, so it is a zero-length segment.
			combinedShape.AddLineTo(new CGPoint(12.58f, 9.5f));
			combinedShape.AddLineTo(new CGPoint(11.32f, 6.1f));
			combinedShape.AddCurveToPoint(new CGPoint(10.98f, 6.12f), new CGPoint(11.21f, 6.11f), new CGPoint(11.09f, 6.12f));
			combinedShape.AddCurveToPoint(new CGPoint(8.15f, 3.29f), new CGPoint(9.41f, 6.12f), new CGPoint(8.15f, 4.85f));
			combinedShape.AddCurveToPoint(new CGPoint(10.98f, 0.46f), new CGPoint(8.15f, 1.72f), new CGPoint(9.41f, 0.46f));
			combinedShape.AddCurveToPoint(new CGPoint(13.81f, 3.29f), new CGPoint(12.54f, 0.46f), new CGPoint(13.81f, 1.72f));
			combinedShape.AddCurveToPoint(new CGPoint(12.66f, 5.56f), new CGPoint(13.81f, 4.22f), new CGPoint(13.35f, 5.05f));
			combinedShape.AddLineTo(new CGPoint(13.93f, 8.99f));
			combinedShape.AddCurveToPoint(new CGPoint(15.42f, 8.8f), new CGPoint(14.4f, 8.87f), new CGPoint(14.9f, 8.8f));
			combinedShape.AddCurveToPoint(new CGPoint(21.47f, 14.86f), new CGPoint(18.76f, 8.8f), new CGPoint(21.47f, 11.51f));
			combinedShape.AddCurveToPoint(new CGPoint(15.42f, 20.91f), new CGPoint(21.47f, 18.2f), new CGPoint(18.76f, 20.91f));
			combinedShape.AddCurveToPoint(new CGPoint(9.36f, 14.86f), new CGPoint(12.07f, 20.91f), new CGPoint(9.36f, 18.2f));
			combinedShape.AddCurveToPoint(new CGPoint(9.51f, 13.54f), new CGPoint(9.36f, 14.4f), new CGPoint(9.41f, 13.96f));
			combinedShape.AddLineTo(new CGPoint(6.08f, 12.42f));
			combinedShape.AddCurveToPoint(new CGPoint(3.66f, 13.78f), new CGPoint(5.58f, 13.23f), new CGPoint(4.69f, 13.78f));
			combinedShape.AddCurveToPoint(new CGPoint(0.83f, 10.95f), new CGPoint(2.1f, 13.78f), new CGPoint(0.83f, 12.51f));
			combinedShape.AddCurveToPoint(new CGPoint(3.66f, 8.12f), new CGPoint(0.83f, 9.38f), new CGPoint(2.1f, 8.12f));
			combinedShape.AddCurveToPoint(new CGPoint(6.49f, 10.95f), new CGPoint(5.22f, 8.12f), new CGPoint(6.49f, 9.38f));
			// All four points of this curve share x = 6.49, so it is a straight 0.09-unit run from
			// y 10.95 to 11.04.
			combinedShape.AddCurveToPoint(new CGPoint(6.49f, 11.04f), new CGPoint(6.49f, 10.98f), new CGPoint(6.49f, 11.01f));
			combinedShape.AddLineTo(new CGPoint(9.99f, 12.18f));
			combinedShape.ClosePath();
			combinedShape.MiterLimit = 4;
			combinedShape.UsesEvenOddFillRule = true;

			(color ?? Colors.White).SetFill();

			// As with the Bluetooth icon, the fill color set above stays on the context after this
			// returns.
			combinedShape.Fill();
		}
	}
}
