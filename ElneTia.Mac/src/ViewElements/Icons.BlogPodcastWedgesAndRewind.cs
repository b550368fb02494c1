/*
 * Draws five single-color vector icons into the current graphics context by filling hard-coded
 * Bézier outlines. Each method saves the context state, translates and scales the coordinate
 * system, builds closed paths in the icon's own design units, fills them, and restores the state
 * so the caller's transform and fill color are left as they were. A current context must exist
 * before any of these methods is called. Four methods take a uniform scale plus an offset;
 * DrawRewind instead fits a fixed 35.71 by 20.84 design into a given rectangle.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		/// <summary>
		/// The translation is applied before the scale, so the offset is in the caller's units
		/// while path points are multiplied by scale; with scale 0.5 and offset (10, 10), design
		/// point (46, -0.45) lands at (33, 9.775).
		/// </summary>
		public static void DrawBlogIcon (float scale, NSColor color, CGPoint offset = new CGPoint ())
		{
			var context = UIGraphics.GetCurrentContext ();
			context.SaveState ();

			// The default offset is (0, 0), which equals CGPoint.Empty, so the translation is
			// skipped for it.
			if (offset != CGPoint.Empty) {
				context.TranslateCTM (offset.X, offset.Y);
			}
			context.ScaleCTM (scale, scale);


			var pathCompose = new UIBezierPath ();
			pathCompose.MoveTo (new CGPoint (46.0f, -0.45f));
			pathCompose.AddLineTo (new CGPoint (2.0f, -0.45f));
			pathCompose.AddLineTo (new CGPoint (1.99f, -0.45f));
			pathCompose.AddCurveToPoint (new CGPoint (-0.17f, 1.63f), new CGPoint (0.82f, -0.47f), new CGPoint (-0.15f, 0.46f));
			pathCompose.AddCurveToPoint (new CGPoint (-0.17f, 1.67f), new CGPoint (-0.17f, 1.64f), new CGPoint (-0.17f, 1.66f));
			pathCompose.AddLineTo (new CGPoint (-0.17f, 34.33f));
			pathCompose.AddLineTo (new CGPoint (-0.17f, 34.33f));
			pathCompose.AddCurveToPoint (new CGPoint (1.95f, 36.45f), new CGPoint (-0.17f, 35.5f), new CGPoint (0.78f, 36.45f));
			pathCompose.AddCurveToPoint (new CGPoint (1.99f, 36.45f), new CGPoint (1.96f, 36.45f), new CGPoint (1.97f, 36.45f));
			pathCompose.AddLineTo (new CGPoint (46.0f, 36.45f));
			pathCompose.AddLineTo (new CGPoint (46.0f, 36.45f));
			pathCompose.AddCurveToPoint (new CGPoint (48.12f, 34.33f), new CGPoint (47.17f, 36.45f), new CGPoint (48.12f, 35.5f));
			pathCompose.AddLineTo (new CGPoint (48.12f, 1.67f));
			pathCompose.AddLineTo (new CGPoint (48.12f, 1.67f));
			pathCompose.AddCurveToPoint (new CGPoint (46.0f, -0.45f), new CGPoint (48.12f, 0.5f), new CGPoint (47.17f, -0.45f));
			pathCompose.ClosePath ();
			pathCompose.MoveTo (new CGPoint (3.37f, 32.91f));
			pathCompose.AddLineTo (new CGPoint (3.37f, 6.5f));
			pathCompose.AddLineTo (new CGPoint (44.63f, 6.5f));
			pathCompose.AddLineTo (new CGPoint (44.63f, 32.91f));
			pathCompose.AddLineTo (new CGPoint (3.37f, 32.91f));
			pathCompose.ClosePath ();
			pathCompose.MiterLimit = 4;

			color.SetFill ();
			pathCompose.Fill ();

			// Three bars, each 2.83 units tall, start at x 9.15 and are spaced 5.66 apart (12.34,
			// 18.0, 23.66). The middle bar reaches x 38.85, while the other two stop at 33.2.
			var pathSegment = new UIBezierPath ();
			pathSegment.MoveTo (new CGPoint (9.15f, 12.34f));
			pathSegment.AddLineTo (new CGPoint (33.2f, 12.34f));
			pathSegment.AddLineTo (new CGPoint (33.2f, 15.17f));
			pathSegment.AddLineTo (new CGPoint (9.15f, 15.17f));
			pathSegment.AddLineTo (new CGPoint (9.15f, 12.34f));
			pathSegment.ClosePath ();
			pathSegment.MoveTo (new CGPoint (9.15f, 18.0f));
			pathSegment.AddLineTo (new CGPoint (38.85f, 18.0f));
			pathSegment.AddLineTo (new CGPoint (38.85f, 20.83f));
			pathSegment.AddLineTo (new CGPoint (9.15f, 20.83f));
			pathSegment.AddLineTo (new CGPoint (9.15f, 18.0f));
			pathSegment.ClosePath ();
			pathSegment.MoveTo (new CGPoint (9.15f, 23.66f));
			pathSegment.AddLineTo (new CGPoint (33.2f, 23.66f));
			pathSegment.AddLineTo (new CGPoint (33.2f, 26.49f));
			pathSegment.AddLineTo (new CGPoint (9.15f, 26.49f));
			pathSegment.AddLineTo (new CGPoint (9.15f, 23.66f));
			pathSegment.ClosePath ();
			pathSegment.MiterLimit = 4.0f;

			color.SetFill ();
			pathSegment.Fill ();

			// Undoes the translate and scale. Without the matching SaveState/RestoreState pair,
			// transforms would accumulate across successive icon draws in the same context.
			context.RestoreState ();
		}

		public static void DrawPodcastIcon (float scale, NSColor color, CGPoint offset = new CGPoint ())
		{
			var context = UIGraphics.GetCurrentContext ();
			context.SaveState ();

			if (offset != CGPoint.Empty) {
				context.TranslateCTM (offset.X, offset.Y);
			}
			context.ScaleCTM (scale, scale);

			// Draws a U-shaped arc about 2.8 units thick centered on x 14. A stem runs down from
			// it to a 12-unit-wide base bar between y 43 and 45.83, and the outline returns up the
			// other side of the stem as one closed contour.
			var pathCompose = new UIBezierPath ();
			pathCompose.MoveTo (new CGPoint (28.0f, 25.13f));
			pathCompose.AddLineTo (new CGPoint (25.21f, 25.13f));
			pathCompose.AddLineTo (new CGPoint (25.21f, 25.13f));
			pathCompose.AddCurveToPoint (new CGPoint (14.0f, 36.34f), new CGPoint (25.21f, 31.32f), new CGPoint (20.19f, 36.34f));
			pathCompose.AddCurveToPoint (new CGPoint (2.79f, 25.13f), new CGPoint (7.81f, 36.34f), new CGPoint (2.79f, 31.32f));
			pathCompose.AddLineTo (new CGPoint (0.0f, 25.13f));
			pathCompose.AddLineTo (new CGPoint (-0.0f, 25.07f));
			pathCompose.AddCurveToPoint (new CGPoint (12.09f, 38.98f), new CGPoint (-0.0f, 32.07f), new CGPoint (5.16f, 38.01f));
			pathCompose.AddLineTo (new CGPoint (12.23f, 43.0f));
			pathCompose.AddLineTo (new CGPoint (8.0f, 43.0f));
			pathCompose.AddLineTo (new CGPoint (8.0f, 45.83f));
			pathCompose.AddLineTo (new CGPoint (20.0f, 45.83f));
			pathCompose.AddLineTo (new CGPoint (20.0f, 43.0f));
			pathCompose.AddLineTo (new CGPoint (15.77f, 43.0f));
			pathCompose.AddLineTo (new CGPoint (15.77f, 39.0f));
			pathCompose.AddLineTo (new CGPoint (15.66f, 39.01f));
			pathCompose.AddCurveToPoint (new CGPoint (28.0f, 25.31f), new CGPoint (22.61f, 38.16f), new CGPoint (27.88f, 32.32f));
			pathCompose.AddLineTo (new CGPoint (28.0f, 25.13f));
			pathCompose.ClosePath ();

			pathCompose.MiterLimit = 4;
			color.SetFill ();
			pathCompose.Fill ();

			var pathSegment = new UIBezierPath ();
			pathSegment.MoveTo (new CGPoint (14.0f, 34.78f));
			pathSegment.AddLineTo (new CGPoint (13.99f, 34.78f));
			pathSegment.AddCurveToPoint (new CGPoint (23.76f, 25.01f), new CGPoint (19.39f, 34.78f), new CGPoint (23.76f, 30.41f));
			pathSegment.AddLineTo (new CGPoint (23.76f, 10.0f));
			pathSegment.AddLineTo (new CGPoint (23.76f, 10.0f));
			pathSegment.AddCurveToPoint (new CGPoint (14.0f, 0.24f), new CGPoint (23.76f, 4.61f), new CGPoint (19.39f, 0.24f));
			pathSegment.AddCurveToPoint (new CGPoint (4.24f, 10.0f), new CGPoint (8.61f, 0.24f), new CGPoint (4.24f, 4.61f));
			pathSegment.AddLineTo (new CGPoint (4.24f, 25.0f));
			pathSegment.AddLineTo (new CGPoint (4.24f, 25.01f));
			pathSegment.AddCurveToPoint (new CGPoint (14.01f, 34.78f), new CGPoint (4.24f, 30.41f), new CGPoint (8.61f, 34.78f));
			pathSegment.AddLineTo (new CGPoint (14.0f, 34.78f));
			pathSegment.ClosePath ();
			pathSegment.MoveTo (new CGPoint (7.78f, 24.56f));
			pathSegment.AddLineTo (new CGPoint (11.4f, 24.56f));
			pathSegment.AddLineTo (new CGPoint (11.4f, 21.73f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 21.73f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 18.9f));
			pathSegment.AddLineTo (new CGPoint (11.4f, 18.9f));
			pathSegment.AddLineTo (new CGPoint (11.4f, 16.07f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 16.07f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 13.24f));
			pathSegment.AddLineTo (new CGPoint (11.4f, 13.24f));
			pathSegment.AddLineTo (new CGPoint (11.4f, 10.42f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 10.42f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 10.0f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 10.0f));
			pathSegment.AddCurveToPoint (new CGPoint (14.01f, 3.78f), new CGPoint (7.78f, 6.56f), new CGPoint (10.57f, 3.78f));
			pathSegment.AddCurveToPoint (new CGPoint (20.23f, 10.0f), new CGPoint (17.44f, 3.78f), new CGPoint (20.23f, 6.56f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 10.46f));
			pathSegment.AddLineTo (new CGPoint (16.6f, 10.46f));
			pathSegment.AddLineTo (new CGPoint (16.6f, 13.29f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 13.29f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 16.12f));
			pathSegment.AddLineTo (new CGPoint (16.6f, 16.12f));
			pathSegment.AddLineTo (new CGPoint (16.6f, 18.9f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 18.9f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 21.73f));
			pathSegment.AddLineTo (new CGPoint (16.6f, 21.73f));
			pathSegment.AddLineTo (new CGPoint (16.6f, 24.56f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 24.56f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 25.0f));
			pathSegment.AddLineTo (new CGPoint (20.23f, 25.0f));
			pathSegment.AddCurveToPoint (new CGPoint (14.01f, 31.23f), new CGPoint (20.23f, 28.44f), new CGPoint (17.44f, 31.23f));
			pathSegment.AddCurveToPoint (new CGPoint (7.78f, 25.0f), new CGPoint (10.57f, 31.23f), new CGPoint (7.78f, 28.44f));
			pathSegment.AddLineTo (new CGPoint (7.78f, 24.56f));
			pathSegment.ClosePath ();
			pathSegment.MiterLimit = 4.0f;

			color.SetFill ();
			pathSegment.Fill ();

			context.RestoreState ();
		}

		/// <summary>
		/// Unlike the blog and podcast methods, the offset is required here and comes before an
		/// optional scale that defaults to 1. The chevron's tip is at (10, 24.9) and its arms end
		/// at x 35.21, giving a bounding box of x 10 to 38.39 and y 0 to 49.79.
		/// </summary>
		public static void DrawIconArrowWedgeLeft (NSColor color, CGPoint offset, float scale = 1)
		{
			var context = UIGraphics.GetCurrentContext ();
			context.SaveState ();

			if (offset != CGPoint.Empty) {
				context.TranslateCTM (offset.X, offset.Y);
			}
			context.ScaleCTM (scale, scale);

			var pathChevron = new UIBezierPath ();
			pathChevron.MoveTo (new CGPoint (35.21f, 49.79f));
			pathChevron.AddLineTo (new CGPoint (10, 24.9f));
			pathChevron.AddLineTo (new CGPoint (35.21f, 0));
			pathChevron.AddLineTo (new CGPoint (38.39f, 3.14f));
			pathChevron.AddLineTo (new CGPoint (16.36f, 24.9f));
			pathChevron.AddLineTo (new CGPoint (38.39f, 46.65f));
			pathChevron.AddLineTo (new CGPoint (35.21f, 49.79f));
			pathChevron.ClosePath ();
			pathChevron.MiterLimit = 4;
			color.SetFill ();
			pathChevron.Fill ();

			context.RestoreState ();
		}

		/// <summary>
		/// Produces the mirror image of the left wedge by rotating a centered outline instead of
		/// using separate coordinates. The result fits roughly the same 10 to 38.4 horizontal box
		/// as the left wedge.
		/// </summary>
		public static void DrawIconArrowWedgeRight (NSColor color, CGPoint offset, float scale = 1.0f)
		{
			var context = UIGraphics.GetCurrentContext ();
			context.SaveState ();

			if (offset != CGPoint.Empty) {
				context.TranslateCTM (offset.X, offset.Y);
			}
			context.ScaleCTM (scale, scale);

			// Moves the pivot to the design center and then turns by -π, mapping each local (x, y)
			// to (24.2 - x, 24.89 - y). For example, the tip (-14.2, 0) ends up at (38.4, 24.89).
			// Because this runs after the offset and scale, the mirroring happens in design units.
			context.TranslateCTM (24.2f, 24.89f);
			context.RotateCTM (-180 * (float)Math.PI / 180);

			var pathChevron = new UIBezierPath ();
			pathChevron.MoveTo (new CGPoint (11.01f, 24.89f));
			pathChevron.AddLineTo (new CGPoint (-14.2f, 0));
			pathChevron.AddLineTo (new CGPoint (11.01f, -24.89f));
			pathChevron.AddLineTo (new CGPoint (14.19f, -21.76f));
			pathChevron.AddLineTo (new CGPoint (-7.83f, 0));
			pathChevron.AddLineTo (new CGPoint (14.19f, 21.76f));
			pathChevron.AddLineTo (new CGPoint (11.01f, 24.89f));
			pathChevron.ClosePath ();

			pathChevron.MiterLimit = 4;
			color.SetFill ();
			pathChevron.Fill ();

			context.RestoreState ();
		}

		/// <summary>
		/// The clip keeps every drawn pixel inside rect, and the translation anchors the drawing at
		/// the rect's origin rather than centering it.
		/// </summary>
		public static void DrawRewind (CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			// General Declarations
			var context = UIGraphics.GetCurrentContext ();
			context.SaveState ();

			context.ClipToRect (rect);

			context.TranslateCTM (rect.X, rect.Y);

			// Each scale factor is rounded to two decimals, so the drawn size can slightly exceed
			// rect. For a 50 by 20 rect, wScale = 1.40 and hScale = 0.96. With aspectScale on,
			// both become 0.96, giving a size of 34.28 by 20.0064; the clip trims the extra
			// height. A zero width or height gives a scale of 0, and nothing is drawn.
			float wScale = (float)Math.Round (rect.Width / 35.71f, 2);
			float hScale = (float)Math.Round (rect.Height / 20.84f, 2);
			if (aspectScale) {
				wScale = hScale = Math.Min (wScale, hScale);
			}
			context.ScaleCTM (wScale, hScale);

			(color ?? Colors.Grey).SetFill ();
			// A null color falls back to Colors.Grey in the preceding statement. This method
			// builds an NSBezierPath directly, unlike the other methods here.
			var bezierPath = new NSBezierPath {
				MiterLimit = 4,
			};
			// Builds three closed shapes. Two left-pointing triangles have their tips at x 19.35
			// and x 2.98; the second triangle's vertical edge at x 19.35 meets the first
			// triangle's tip. A bar 2.98 units wide, from y 1.49 to 19.35, sits at the far left.
			// All three are filled in a single call.
			bezierPath.MoveTo (new CGPoint (19.35f, 10.42f));
			bezierPath.AddLineTo (new CGPoint (35.71f, 0.0f));
			bezierPath.AddLineTo (new CGPoint (35.71f, 20.84f));
			bezierPath.AddLineTo (new CGPoint (19.35f, 10.42f));
			bezierPath.ClosePath ();
			bezierPath.MoveTo (new CGPoint (2.98f, 10.42f));
			bezierPath.AddLineTo (new CGPoint (19.35f, 0.0f));
			bezierPath.AddLineTo (new CGPoint (19.35f, 20.84f));
			bezierPath.AddLineTo (new CGPoint (2.98f, 10.42f));
			bezierPath.ClosePath ();
			bezierPath.MoveTo (new CGPoint (0.0f, 19.35f));
			bezierPath.AddLineTo (new CGPoint (2.98f, 19.35f));
			bezierPath.AddLineTo (new CGPoint (2.98f, 1.49f));
			bezierPath.AddLineTo (new CGPoint (0.0f, 1.49f));
			bezierPath.AddLineTo (new CGPoint (0.0f, 19.35f));
			bezierPath.ClosePath ();
			bezierPath.Fill ();

			// Restores the clip as well as the transform and fill color, so later drawing by the
			// caller is no longer confined to rect.
			context.RestoreState ();
		}
	}
}
