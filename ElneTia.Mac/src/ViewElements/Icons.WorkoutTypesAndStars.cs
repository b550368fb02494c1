/*
 * Draws four fixed vector icons into the current graphics context: a custom-workout glyph, a
 * video-workout glyph, an outlined star and a solid star. Each method rebuilds its NSBezierPath
 * geometry on every call, in a design space whose coordinates mostly lie between 0 and 50. It then
 * saves the context state, passes the context, rect, aspectScale flag and paths to the shared
 * ScaleTo helper, and fills the paths in the given color or Colors.Grey. Last, it restores the
 * state. The methods share no state, and each needs a current graphics context when it is called,
 * because the result of GetCurrentContext is used without a null check.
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
		/// Fills two separate paths in one color: a square frame with rounded corner pieces (path2)
		/// and a small closed polygon (path1) that sits in a gap the frame leaves near its
		/// top-right corner.
		/// </summary>
		public static void DrawCustomWorkout(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			// The polygon spans x 31.72–45.02 and y 31.15–44.69. The path is only filled, never
			// stroked, so MiterLimit has no effect on the result.
			var path1 = new NSBezierPath { MiterLimit = 4 };
			path1.MoveTo(new CGPoint(44.58f, 34.73f));
			path1.AddLineTo(new CGPoint(31.72f, 31.15f));
			path1.AddLineTo(new CGPoint(34.94f, 44.02f));
			path1.AddLineTo(new CGPoint(37.29f, 39.3f));
			path1.AddLineTo(new CGPoint(42.69f, 44.69f));
			path1.AddLineTo(new CGPoint(45.02f, 42.36f));
			path1.AddLineTo(new CGPoint(39.6f, 36.94f));
			path1.AddLineTo(new CGPoint(44.58f, 34.73f));
			path1.ClosePath();

			// The frame's first subpath breaks off its right edge between y 31.13 and 32.36 and
			// its top edge between x 31.76 and 32.83, which leaves room for path1. The three
			// subpaths after it are small closed round shapes of radius about 2.8, centred near
			// (43.7, 6.4), (6.4, 6.3) and (6.3, 43.6).
			var path2 = new NSBezierPath { MiterLimit = 4 };
			path2.MoveTo(new CGPoint(12.24f, 41.47f));
			path2.AddLineTo(new CGPoint(12.22f, 41.43f));
			path2.AddCurveToPoint(new CGPoint(8.47f, 37.75f), new CGPoint(11.56f, 39.72f), new CGPoint(10.2f, 38.37f));
			path2.AddLineTo(new CGPoint(8.54f, 12.22f));
			path2.AddLineTo(new CGPoint(8.58f, 12.21f));
			path2.AddCurveToPoint(new CGPoint(12.26f, 8.46f), new CGPoint(10.29f, 11.55f), new CGPoint(11.63f, 10.19f));
			path2.AddLineTo(new CGPoint(37.78f, 8.53f));
			path2.AddLineTo(new CGPoint(37.79f, 8.57f));
			path2.AddCurveToPoint(new CGPoint(41.54f, 12.25f), new CGPoint(38.45f, 10.28f), new CGPoint(39.82f, 11.62f));
			path2.AddLineTo(new CGPoint(41.47f, 31.13f));
			path2.AddLineTo(new CGPoint(45.9f, 32.36f));
			path2.AddLineTo(new CGPoint(45.9f, 12.22f));
			path2.AddLineTo(new CGPoint(45.95f, 12.21f));
			path2.AddCurveToPoint(new CGPoint(49.58f, 4.05f), new CGPoint(49.2f, 10.96f), new CGPoint(50.83f, 7.31f));
			path2.AddCurveToPoint(new CGPoint(41.43f, 0.42f), new CGPoint(48.33f, 0.8f), new CGPoint(44.68f, -0.83f));
			path2.AddCurveToPoint(new CGPoint(37.76f, 4.15f), new CGPoint(39.72f, 1.08f), new CGPoint(38.38f, 2.44f));
			path2.AddLineTo(new CGPoint(12.24f, 4.1f));
			path2.AddLineTo(new CGPoint(12.22f, 4.05f));
			path2.AddCurveToPoint(new CGPoint(4.06f, 0.42f), new CGPoint(10.97f, 0.8f), new CGPoint(7.32f, -0.83f));
			path2.AddCurveToPoint(new CGPoint(0.43f, 8.57f), new CGPoint(0.81f, 1.67f), new CGPoint(-0.82f, 5.32f));
			path2.AddCurveToPoint(new CGPoint(4.17f, 12.24f), new CGPoint(1.09f, 10.28f), new CGPoint(2.45f, 11.62f));
			path2.AddLineTo(new CGPoint(4.11f, 37.77f));
			path2.AddLineTo(new CGPoint(4.15f, 37.76f));
			path2.AddCurveToPoint(new CGPoint(0.38f, 45.85f), new CGPoint(0.88f, 38.95f), new CGPoint(-0.81f, 42.57f));
			path2.AddCurveToPoint(new CGPoint(8.47f, 49.62f), new CGPoint(1.57f, 49.12f), new CGPoint(5.2f, 50.81f));
			path2.AddCurveToPoint(new CGPoint(12.2f, 45.95f), new CGPoint(10.19f, 48.99f), new CGPoint(11.55f, 47.65f));
			path2.AddLineTo(new CGPoint(32.83f, 45.89f));
			path2.AddLineTo(new CGPoint(31.76f, 41.48f));
			path2.AddLineTo(new CGPoint(12.24f, 41.48f));
			path2.AddLineTo(new CGPoint(12.24f, 41.47f));
			path2.ClosePath();
			path2.MoveTo(new CGPoint(43.68f, 3.57f));
			path2.AddLineTo(new CGPoint(43.69f, 3.57f));
			path2.AddCurveToPoint(new CGPoint(46.49f, 6.36f), new CGPoint(45.24f, 3.57f), new CGPoint(46.49f, 4.82f));
			path2.AddCurveToPoint(new CGPoint(43.69f, 9.16f), new CGPoint(46.49f, 7.91f), new CGPoint(45.24f, 9.16f));
			path2.AddCurveToPoint(new CGPoint(40.89f, 6.36f), new CGPoint(42.15f, 9.16f), new CGPoint(40.89f, 7.91f));
			path2.AddLineTo(new CGPoint(40.89f, 6.36f));
			path2.AddCurveToPoint(new CGPoint(43.69f, 3.57f), new CGPoint(40.89f, 4.82f), new CGPoint(42.15f, 3.57f));
			path2.AddLineTo(new CGPoint(43.68f, 3.57f));
			path2.ClosePath();
			path2.MoveTo(new CGPoint(3.58f, 6.32f));
			path2.AddLineTo(new CGPoint(3.58f, 6.33f));
			path2.AddCurveToPoint(new CGPoint(6.36f, 3.55f), new CGPoint(3.58f, 4.79f), new CGPoint(4.83f, 3.55f));
			path2.AddCurveToPoint(new CGPoint(9.15f, 6.33f), new CGPoint(7.9f, 3.55f), new CGPoint(9.15f, 4.79f));
			path2.AddCurveToPoint(new CGPoint(6.36f, 9.12f), new CGPoint(9.15f, 7.87f), new CGPoint(7.9f, 9.12f));
			path2.AddLineTo(new CGPoint(6.37f, 9.12f));
			path2.AddCurveToPoint(new CGPoint(3.58f, 6.32f), new CGPoint(4.83f, 9.12f), new CGPoint(3.58f, 7.87f));
			path2.ClosePath();
			path2.MoveTo(new CGPoint(6.33f, 46.43f));
			path2.AddLineTo(new CGPoint(6.33f, 46.43f));
			path2.AddCurveToPoint(new CGPoint(3.55f, 43.64f), new CGPoint(4.79f, 46.43f), new CGPoint(3.55f, 45.18f));
			path2.AddCurveToPoint(new CGPoint(6.33f, 40.86f), new CGPoint(3.55f, 42.1f), new CGPoint(4.79f, 40.86f));
			path2.AddCurveToPoint(new CGPoint(9.12f, 43.64f), new CGPoint(7.87f, 40.86f), new CGPoint(9.12f, 42.1f));
			path2.AddLineTo(new CGPoint(9.12f, 43.63f));
			path2.AddCurveToPoint(new CGPoint(6.32f, 46.43f), new CGPoint(9.12f, 45.18f), new CGPoint(7.87f, 46.43f));
			path2.AddLineTo(new CGPoint(6.33f, 46.43f));
			path2.ClosePath();

			// SaveState pairs with the RestoreState at the end. The fill color set below, and any
			// context change made by ScaleTo, are undone before returning, so they do not leak
			// into the caller's later drawing.
			var cg = UIGraphics.GetCurrentContext();
			cg.SaveState();

			// Called after SaveState and before any Fill, so the paths are fitted to rect before
			// they are painted. aspectScale is passed through unchanged.
			ScaleTo(cg, rect, aspectScale, false, new NSBezierPath[] { path1, path2 });

			(color ?? Colors.Grey).SetFill();

			// Both paths use the same fill color, so the order of these two calls does not change
			// what appears.
			path1.Fill();
			path2.Fill();

			cg.RestoreState();
		}

		/// <summary>
		/// Fills one compound path: a right-pointing triangle plus four L-shaped brackets whose
		/// outer corners are at (0, 6), (50, 6), (0, 43) and (50, 43).
		/// </summary>
		public static void DrawVideoWorkout(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			var path1 = new NSBezierPath { MiterLimit = 4 };
			// The triangle is centred vertically between the brackets. Its apex y of 24.5 equals
			// (6 + 43) / 2, and its base ends at 17.11 and 31.88 average about 24.5.
			path1.MoveTo(new CGPoint(18.65f, 31.88f));
			path1.AddLineTo(new CGPoint(33.02f, 24.5f));
			path1.AddLineTo(new CGPoint(18.65f, 17.11f));
			path1.AddLineTo(new CGPoint(18.65f, 31.88f));
			path1.ClosePath();

			// The brackets mirror left to right: 35.57 = 50 − 14.43 and 46.41 = 50 − 3.59. The top
			// arms are 10.21 units tall (16.21 − 6) and the bottom arms 10.06 (43 − 32.94).
			path1.MoveTo(new CGPoint(0, 16.21f));
			path1.AddLineTo(new CGPoint(3.59f, 16.21f));
			path1.AddLineTo(new CGPoint(3.59f, 9.55f));
			path1.AddLineTo(new CGPoint(14.43f, 9.55f));
			path1.AddLineTo(new CGPoint(14.43f, 6f));
			path1.AddLineTo(new CGPoint(0, 6f));
			path1.AddLineTo(new CGPoint(0, 16.21f));
			path1.ClosePath();

			path1.MoveTo(new CGPoint(35.57f, 6f));
			path1.AddLineTo(new CGPoint(35.57f, 9.55f));
			path1.AddLineTo(new CGPoint(46.41f, 9.55f));
			path1.AddLineTo(new CGPoint(46.41f, 16.21f));
			path1.AddLineTo(new CGPoint(50f, 16.21f));
			path1.AddLineTo(new CGPoint(50f, 6f));
			path1.AddLineTo(new CGPoint(35.57f, 6f));
			path1.ClosePath();

			path1.MoveTo(new CGPoint(3.59f, 32.94f));
			path1.AddLineTo(new CGPoint(0, 32.94f));
			path1.AddLineTo(new CGPoint(0, 43f));
			path1.AddLineTo(new CGPoint(14.43f, 43f));
			path1.AddLineTo(new CGPoint(14.43f, 39.45f));
			path1.AddLineTo(new CGPoint(3.59f, 39.45f));
			path1.AddLineTo(new CGPoint(3.59f, 32.94f));
			path1.ClosePath();
			path1.MoveTo(new CGPoint(46.41f, 39.45f));
			path1.AddLineTo(new CGPoint(35.57f, 39.45f));
			path1.AddLineTo(new CGPoint(35.57f, 43f));
			path1.AddLineTo(new CGPoint(50f, 43f));
			path1.AddLineTo(new CGPoint(50f, 32.94f));
			path1.AddLineTo(new CGPoint(46.41f, 32.94f));
			path1.AddLineTo(new CGPoint(46.41f, 39.45f));
			path1.ClosePath();


			// Same save, fit, fill and restore sequence as DrawCustomWorkout, here with a single
			// path.
			var cg = UIGraphics.GetCurrentContext();
			cg.SaveState();

			ScaleTo(cg, rect, aspectScale, false, new NSBezierPath[] { path1 });

			(color ?? Colors.Grey).SetFill();

			path1.Fill();

			cg.RestoreState();
		}
		/// <summary>
		/// Draws a five-pointed star as an outline by filling a compound path made of an outer star
		/// and a smaller inner star.
		/// </summary>
		public static void DrawStar(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			var path = new NSBezierPath { MiterLimit = 4 };
			// Outer contour of ten vertices with tips at (24.99, 0), (0, 19.62), (50, 19.58),
			// (9.53, 50) and (40.48, 49.97). DrawStarFilled repeats these points, so the two icons
			// line up only while both lists match.
			path.MoveTo(new CGPoint(9.53f, 50f));
			path.AddLineTo(new CGPoint(15.44f, 31.04f));
			path.AddLineTo(new CGPoint(0, 19.62f));
			path.AddLineTo(new CGPoint(18.94f, 19.62f));
			path.AddLineTo(new CGPoint(24.99f, 0f));
			path.AddLineTo(new CGPoint(31.05f, 19.58f));
			path.AddLineTo(new CGPoint(50f, 19.58f));
			path.AddLineTo(new CGPoint(34.56f, 31f));
			path.AddLineTo(new CGPoint(40.48f, 49.97f));
			path.AddLineTo(new CGPoint(24.99f, 38.25f));
			path.AddLineTo(new CGPoint(9.53f, 50f));
			path.ClosePath();

			// The inner contour runs in the opposite direction to the outer one: the outer goes
			// left, bottom, right, top and the inner goes top, right, bottom, left. Under the
			// default nonzero winding rule the inner area is therefore cut out, leaving a band
			// about 3.5 to 4 units wide.
			path.MoveTo(new CGPoint(24.99f, 33.64f));
			path.AddLineTo(new CGPoint(33.55f, 40.14f));
			path.AddLineTo(new CGPoint(30.27f, 29.64f));
			path.AddLineTo(new CGPoint(38.88f, 23.26f));
			path.AddLineTo(new CGPoint(28.34f, 23.26f));
			path.AddLineTo(new CGPoint(24.99f, 12.43f));
			path.AddLineTo(new CGPoint(21.65f, 23.26f));
			path.AddLineTo(new CGPoint(11.11f, 23.26f));
			path.AddLineTo(new CGPoint(19.72f, 29.64f));
			path.AddLineTo(new CGPoint(16.45f, 40.14f));
			path.AddLineTo(new CGPoint(24.99f, 33.64f));
			path.ClosePath();

			var cg = UIGraphics.GetCurrentContext();
			cg.SaveState();
			// The state is saved first so that the scaling and the fill color below are confined
			// to this call.
			ScaleTo(cg, rect, aspectScale, false, new NSBezierPath[] { path });

			(color ?? Colors.Grey).SetFill();
			path.Fill();
			cg.RestoreState();

		}
		/// <summary>
		/// Uses only the outer star contour from DrawStar, with no inner cut-out, so the whole star
		/// area is filled.
		/// </summary>
		public static void DrawStarFilled(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			var path = new NSBezierPath { MiterLimit = 4 };
			path.MoveTo(new CGPoint(9.53f, 50f));
			path.AddLineTo(new CGPoint(15.44f, 31.04f));
			path.AddLineTo(new CGPoint(0, 19.62f));
			path.AddLineTo(new CGPoint(18.94f, 19.62f));
			path.AddLineTo(new CGPoint(24.99f, 0f));
			path.AddLineTo(new CGPoint(31.05f, 19.58f));
			path.AddLineTo(new CGPoint(50f, 19.58f));
			path.AddLineTo(new CGPoint(34.56f, 31f));
			path.AddLineTo(new CGPoint(40.48f, 49.97f));
			path.AddLineTo(new CGPoint(24.99f, 38.25f));
			path.AddLineTo(new CGPoint(9.53f, 50f));
			path.ClosePath();

			// Restoring the state at the end returns the caller's context to how it was before
			// this icon was drawn.
			var cg = UIGraphics.GetCurrentContext();
			cg.SaveState();
			ScaleTo(cg, rect, aspectScale, false, new NSBezierPath[] { path });

			(color ?? Colors.Grey).SetFill();
			path.Fill();
			cg.RestoreState();
		}
	}
}
