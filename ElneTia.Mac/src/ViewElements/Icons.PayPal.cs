/*
 * Builds a two-colour vector mark from six NSBezierPath outlines with fixed coordinates and paints
 * it into the current graphics context. DrawPayPal first builds all six paths. It then saves the
 * context state, passes the target rect, both layout flags and every path to ScaleTo, fills the
 * paths in two colour groups, and restores the state. New paths are created on every call, so no
 * path objects are kept between calls. A current graphics context must exist when the method runs,
 * because the save, restore and fills all act on it.
 */
using CoreGraphics;
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using Foundation;
using System.Runtime.CompilerServices;


namespace ElneTia.Mac.ViewElements {
    public static partial class Icons {

        /// <summary>
        /// rect, aspectScale and center are not read here; they are only passed on to ScaleTo, so
        /// how they affect the drawing is decided there. Together the paths span about x 0.19 to
        /// 39.72 and y 0.43 to 11.66.
        /// </summary>
        public static void DrawPayPal(CGRect rect, bool aspectScale = true, bool center = true) {


			//// Bezier Drawing
			var bezierPath = new NSBezierPath();
            // One closed outline at the far right, x 36.48 to 39.72 and y 0.43 to 9.53. It is a
            // slanted bar: two long straight edges joined by short curved corners, filled with the
            // light colour.
            bezierPath.MoveTo(new CGPoint(37.77f, 0.66f));
            bezierPath.AddLineTo(new CGPoint(36.51f, 9.22f));
            bezierPath.AddCurveToPoint(new CGPoint(36.76f, 9.53f), new CGPoint(36.48f, 9.38f), new CGPoint(36.6f, 9.53f));
            bezierPath.AddLineTo(new CGPoint(38.03f, 9.53f));
            bezierPath.AddCurveToPoint(new CGPoint(38.45f, 9.15f), new CGPoint(38.24f, 9.53f), new CGPoint(38.42f, 9.37f));
            bezierPath.AddLineTo(new CGPoint(39.69f, 0.75f));
            bezierPath.AddCurveToPoint(new CGPoint(39.44f, 0.43f), new CGPoint(39.72f, 0.58f), new CGPoint(39.6f, 0.43f));
            bezierPath.AddLineTo(new CGPoint(38.02f, 0.43f));
            bezierPath.AddCurveToPoint(new CGPoint(37.77f, 0.66f), new CGPoint(37.89f, 0.43f), new CGPoint(37.79f, 0.53f));
            bezierPath.ClosePath();

			// The rightmost dark outline, x 15.06 to 22.29. The straight edges meeting at (18.09,
			// 6.87) form a notch, and the branch through (16.75, 8.92) reaches y 11.66, further
			// than any other path.
			var bezier2Path = new NSBezierPath();
            bezier2Path.MoveTo(new CGPoint(21.96f, 3.46f));
            bezier2Path.AddLineTo(new CGPoint(20.48f, 3.46f));
            bezier2Path.AddCurveToPoint(new CGPoint(20.13f, 3.66f), new CGPoint(20.34f, 3.46f), new CGPoint(20.21f, 3.54f));
            bezier2Path.AddLineTo(new CGPoint(18.09f, 6.87f));
            bezier2Path.AddLineTo(new CGPoint(17.22f, 3.79f));
            bezier2Path.AddCurveToPoint(new CGPoint(16.82f, 3.46f), new CGPoint(17.17f, 3.59f), new CGPoint(17, 3.46f));
            bezier2Path.AddLineTo(new CGPoint(15.36f, 3.46f));
            bezier2Path.AddCurveToPoint(new CGPoint(15.12f, 3.82f), new CGPoint(15.19f, 3.46f), new CGPoint(15.06f, 3.65f));
            bezier2Path.AddLineTo(new CGPoint(16.75f, 8.92f));
            bezier2Path.AddLineTo(new CGPoint(15.22f, 11.22f));
            bezier2Path.AddCurveToPoint(new CGPoint(15.43f, 11.66f), new CGPoint(15.1f, 11.4f), new CGPoint(15.22f, 11.66f));
            bezier2Path.AddLineTo(new CGPoint(16.9f, 11.66f));
            bezier2Path.AddCurveToPoint(new CGPoint(17.25f, 11.46f), new CGPoint(17.04f, 11.66f), new CGPoint(17.17f, 11.58f));
            bezier2Path.AddLineTo(new CGPoint(22.17f, 3.89f));
            bezier2Path.AddCurveToPoint(new CGPoint(21.96f, 3.46f), new CGPoint(22.29f, 3.71f), new CGPoint(22.17f, 3.46f));
            bezier2Path.ClosePath();

			// This path holds two closed subpaths: the first (x 31.04 to 34.05, y 4.98 to 8.01)
			// lies wholly inside the second (x 28.98 to 36.31, y 3.31 to 9.68). Because both are
			// in one NSBezierPath, a single Fill covers them, and the path's winding rule decides
			// how the inner contour shows.
			var bezier3Path = new NSBezierPath();
            bezier3Path.MoveTo(new CGPoint(33.98f, 6.52f));
            bezier3Path.AddCurveToPoint(new CGPoint(32.32f, 8.01f), new CGPoint(33.84f, 7.41f), new CGPoint(33.17f, 8.01f));
            bezier3Path.AddCurveToPoint(new CGPoint(31.34f, 7.59f), new CGPoint(31.9f, 8.01f), new CGPoint(31.55f, 7.87f));
            bezier3Path.AddCurveToPoint(new CGPoint(31.11f, 6.49f), new CGPoint(31.12f, 7.32f), new CGPoint(31.04f, 6.92f));
            bezier3Path.AddCurveToPoint(new CGPoint(32.75f, 4.98f), new CGPoint(31.24f, 5.6f), new CGPoint(31.92f, 4.98f));
            bezier3Path.AddCurveToPoint(new CGPoint(33.73f, 5.41f), new CGPoint(33.17f, 4.98f), new CGPoint(33.51f, 5.13f));
            bezier3Path.AddCurveToPoint(new CGPoint(33.98f, 6.52f), new CGPoint(33.96f, 5.69f), new CGPoint(34.05f, 6.08f));
            bezier3Path.ClosePath();
            // The ClosePath above ends the inner ring with a straight segment back to (33.98,
            // 6.52). This MoveTo then starts a separate subpath instead of joining the two
            // contours.
            bezier3Path.MoveTo(new CGPoint(36.03f, 3.46f));
            bezier3Path.AddLineTo(new CGPoint(34.56f, 3.46f));
            bezier3Path.AddCurveToPoint(new CGPoint(34.31f, 3.69f), new CGPoint(34.44f, 3.46f), new CGPoint(34.33f, 3.56f));
            bezier3Path.AddLineTo(new CGPoint(34.24f, 4.13f));
            bezier3Path.AddLineTo(new CGPoint(34.14f, 3.97f));
            bezier3Path.AddCurveToPoint(new CGPoint(32.4f, 3.31f), new CGPoint(33.82f, 3.48f), new CGPoint(33.11f, 3.31f));
            bezier3Path.AddCurveToPoint(new CGPoint(29.12f, 6.47f), new CGPoint(30.78f, 3.31f), new CGPoint(29.39f, 4.63f));
            bezier3Path.AddCurveToPoint(new CGPoint(29.67f, 8.88f), new CGPoint(28.98f, 7.39f), new CGPoint(29.18f, 8.27f));
            bezier3Path.AddCurveToPoint(new CGPoint(31.52f, 9.68f), new CGPoint(30.12f, 9.44f), new CGPoint(30.76f, 9.68f));
            bezier3Path.AddCurveToPoint(new CGPoint(33.56f, 8.78f), new CGPoint(32.83f, 9.68f), new CGPoint(33.56f, 8.78f));
            bezier3Path.AddLineTo(new CGPoint(33.49f, 9.22f));
            bezier3Path.AddCurveToPoint(new CGPoint(33.74f, 9.53f), new CGPoint(33.47f, 9.38f), new CGPoint(33.59f, 9.53f));
            bezier3Path.AddLineTo(new CGPoint(35.07f, 9.53f));
            bezier3Path.AddCurveToPoint(new CGPoint(35.49f, 9.15f), new CGPoint(35.28f, 9.53f), new CGPoint(35.46f, 9.37f));
            bezier3Path.AddLineTo(new CGPoint(36.29f, 3.78f));
            bezier3Path.AddCurveToPoint(new CGPoint(36.03f, 3.46f), new CGPoint(36.31f, 3.61f), new CGPoint(36.19f, 3.46f));
            bezier3Path.ClosePath();

			// The same two-subpath layout as bezier3Path, moved left by about 21.9 units. For
			// example, 12.08 plus 21.9 gives 33.98 and 14.13 plus 21.9 gives 36.03, the two start
			// points there. A few control points differ by 0.01, so the paths are not exact
			// copies. Filled with the dark colour.
			var bezier4Path = new NSBezierPath();
            bezier4Path.MoveTo(new CGPoint(12.08f, 6.52f));
            bezier4Path.AddCurveToPoint(new CGPoint(10.42f, 8.01f), new CGPoint(11.93f, 7.41f), new CGPoint(11.27f, 8.01f));
            bezier4Path.AddCurveToPoint(new CGPoint(9.43f, 7.59f), new CGPoint(9.99f, 8.01f), new CGPoint(9.65f, 7.87f));
            bezier4Path.AddCurveToPoint(new CGPoint(9.2f, 6.49f), new CGPoint(9.21f, 7.32f), new CGPoint(9.13f, 6.92f));
            bezier4Path.AddCurveToPoint(new CGPoint(10.85f, 4.98f), new CGPoint(9.33f, 5.6f), new CGPoint(10.01f, 4.98f));
            bezier4Path.AddCurveToPoint(new CGPoint(11.83f, 5.41f), new CGPoint(11.26f, 4.98f), new CGPoint(11.6f, 5.13f));
            bezier4Path.AddCurveToPoint(new CGPoint(12.08f, 6.52f), new CGPoint(12.05f, 5.69f), new CGPoint(12.14f, 6.08f));
            bezier4Path.ClosePath();
            bezier4Path.MoveTo(new CGPoint(14.13f, 3.46f));
            bezier4Path.AddLineTo(new CGPoint(12.66f, 3.46f));
            bezier4Path.AddCurveToPoint(new CGPoint(12.4f, 3.69f), new CGPoint(12.53f, 3.46f), new CGPoint(12.42f, 3.56f));
            bezier4Path.AddLineTo(new CGPoint(12.34f, 4.13f));
            bezier4Path.AddLineTo(new CGPoint(12.24f, 3.97f));
            bezier4Path.AddCurveToPoint(new CGPoint(10.5f, 3.31f), new CGPoint(11.92f, 3.48f), new CGPoint(11.21f, 3.31f));
            bezier4Path.AddCurveToPoint(new CGPoint(7.21f, 6.47f), new CGPoint(8.87f, 3.31f), new CGPoint(7.48f, 4.63f));
            bezier4Path.AddCurveToPoint(new CGPoint(7.76f, 8.88f), new CGPoint(7.07f, 7.39f), new CGPoint(7.27f, 8.27f));
            bezier4Path.AddCurveToPoint(new CGPoint(9.61f, 9.68f), new CGPoint(8.21f, 9.44f), new CGPoint(8.85f, 9.68f));
            bezier4Path.AddCurveToPoint(new CGPoint(11.65f, 8.78f), new CGPoint(10.92f, 9.68f), new CGPoint(11.65f, 8.78f));
            bezier4Path.AddLineTo(new CGPoint(11.58f, 9.22f));
            bezier4Path.AddCurveToPoint(new CGPoint(11.84f, 9.53f), new CGPoint(11.56f, 9.38f), new CGPoint(11.68f, 9.53f));
            bezier4Path.AddLineTo(new CGPoint(13.16f, 9.53f));
            bezier4Path.AddCurveToPoint(new CGPoint(13.58f, 9.15f), new CGPoint(13.37f, 9.53f), new CGPoint(13.55f, 9.37f));
            bezier4Path.AddLineTo(new CGPoint(14.38f, 3.78f));
            bezier4Path.AddCurveToPoint(new CGPoint(14.13f, 3.46f), new CGPoint(14.4f, 3.61f), new CGPoint(14.28f, 3.46f));
            bezier4Path.ClosePath();

			// The leftmost shape, again an inner contour (x 3.01 to 5.36, y 2.25 to 4.68) inside
			// an outer one (x 0.19 to 7.71, y 0.43 to 9.53). Filled with the dark colour.
			var bezier5Path = new NSBezierPath();
            bezier5Path.MoveTo(new CGPoint(5.3f, 3.5f));
            bezier5Path.AddCurveToPoint(new CGPoint(3.48f, 4.68f), new CGPoint(5.13f, 4.68f), new CGPoint(4.29f, 4.68f));
            bezier5Path.AddLineTo(new CGPoint(3.01f, 4.68f));
            bezier5Path.AddLineTo(new CGPoint(3.34f, 2.48f));
            bezier5Path.AddCurveToPoint(new CGPoint(3.59f, 2.25f), new CGPoint(3.36f, 2.35f), new CGPoint(3.46f, 2.25f));
            bezier5Path.AddLineTo(new CGPoint(3.8f, 2.25f));
            bezier5Path.AddCurveToPoint(new CGPoint(5.15f, 2.59f), new CGPoint(4.36f, 2.25f), new CGPoint(4.88f, 2.25f));
            bezier5Path.AddCurveToPoint(new CGPoint(5.3f, 3.5f), new CGPoint(5.31f, 2.79f), new CGPoint(5.36f, 3.09f));
            bezier5Path.ClosePath();
            // In the outer contour, the left edge is a straight line from (1.45, 0.82) to (0.21,
            // 9.22). The right side closes through the curves that end back at (4.95, 0.43).
            bezier5Path.MoveTo(new CGPoint(4.95f, 0.43f));
            bezier5Path.AddLineTo(new CGPoint(1.87f, 0.43f));
            bezier5Path.AddCurveToPoint(new CGPoint(1.45f, 0.82f), new CGPoint(1.66f, 0.43f), new CGPoint(1.49f, 0.59f));
            bezier5Path.AddLineTo(new CGPoint(0.21f, 9.22f));
            bezier5Path.AddCurveToPoint(new CGPoint(0.46f, 9.53f), new CGPoint(0.19f, 9.38f), new CGPoint(0.31f, 9.53f));
            bezier5Path.AddLineTo(new CGPoint(1.93f, 9.53f));
            bezier5Path.AddCurveToPoint(new CGPoint(2.35f, 9.15f), new CGPoint(2.14f, 9.53f), new CGPoint(2.32f, 9.37f));
            bezier5Path.AddLineTo(new CGPoint(2.69f, 6.88f));
            bezier5Path.AddCurveToPoint(new CGPoint(3.11f, 6.5f), new CGPoint(2.72f, 6.66f), new CGPoint(2.9f, 6.5f));
            bezier5Path.AddLineTo(new CGPoint(4.08f, 6.5f));
            bezier5Path.AddCurveToPoint(new CGPoint(7.58f, 3.38f), new CGPoint(6.1f, 6.5f), new CGPoint(7.27f, 5.45f));
            bezier5Path.AddCurveToPoint(new CGPoint(7.18f, 1.27f), new CGPoint(7.71f, 2.48f), new CGPoint(7.58f, 1.77f));
            bezier5Path.AddCurveToPoint(new CGPoint(4.95f, 0.43f), new CGPoint(6.75f, 0.72f), new CGPoint(5.97f, 0.43f));
            bezier5Path.ClosePath();

			// Matches bezier5Path shifted right by about 21.91 units; for example, 5.3 becomes
			// 27.21 and 1.87 becomes 23.78. It is filled with the light colour and is the leftmost
			// path of that group.
			var bezier6Path = new NSBezierPath();
            bezier6Path.MoveTo(new CGPoint(27.21f, 3.5f));
            bezier6Path.AddCurveToPoint(new CGPoint(25.38f, 4.68f), new CGPoint(27.04f, 4.68f), new CGPoint(26.2f, 4.68f));
            bezier6Path.AddLineTo(new CGPoint(24.92f, 4.68f));
            bezier6Path.AddLineTo(new CGPoint(25.24f, 2.48f));
            bezier6Path.AddCurveToPoint(new CGPoint(25.5f, 2.25f), new CGPoint(25.26f, 2.35f), new CGPoint(25.37f, 2.25f));
            bezier6Path.AddLineTo(new CGPoint(25.71f, 2.25f));
            bezier6Path.AddCurveToPoint(new CGPoint(27.06f, 2.59f), new CGPoint(26.26f, 2.25f), new CGPoint(26.79f, 2.25f));
            bezier6Path.AddCurveToPoint(new CGPoint(27.21f, 3.5f), new CGPoint(27.22f, 2.79f), new CGPoint(27.27f, 3.09f));
            bezier6Path.ClosePath();
            bezier6Path.MoveTo(new CGPoint(26.85f, 0.43f));
            bezier6Path.AddLineTo(new CGPoint(23.78f, 0.43f));
            bezier6Path.AddCurveToPoint(new CGPoint(23.36f, 0.82f), new CGPoint(23.57f, 0.43f), new CGPoint(23.39f, 0.59f));
            bezier6Path.AddLineTo(new CGPoint(22.12f, 9.22f));
            bezier6Path.AddCurveToPoint(new CGPoint(22.37f, 9.53f), new CGPoint(22.09f, 9.38f), new CGPoint(22.21f, 9.53f));
            bezier6Path.AddLineTo(new CGPoint(23.95f, 9.53f));
            // This corner departs from a plain shift of bezier5Path. There, 2.35 plus 21.91 would
            // give (24.26, 9.15), but this curve ends at (24.24, 9.26).
            bezier6Path.AddCurveToPoint(new CGPoint(24.24f, 9.26f), new CGPoint(24.09f, 9.53f), new CGPoint(24.22f, 9.42f));
            bezier6Path.AddLineTo(new CGPoint(24.59f, 6.88f));
            bezier6Path.AddCurveToPoint(new CGPoint(25.02f, 6.5f), new CGPoint(24.63f, 6.66f), new CGPoint(24.81f, 6.5f));
            bezier6Path.AddLineTo(new CGPoint(25.99f, 6.5f));
            bezier6Path.AddCurveToPoint(new CGPoint(29.48f, 3.38f), new CGPoint(28.01f, 6.5f), new CGPoint(29.18f, 5.45f));
            bezier6Path.AddCurveToPoint(new CGPoint(29.09f, 1.27f), new CGPoint(29.62f, 2.48f), new CGPoint(29.49f, 1.77f));
            bezier6Path.AddCurveToPoint(new CGPoint(26.85f, 0.43f), new CGPoint(28.65f, 0.72f), new CGPoint(27.88f, 0.43f));
            bezier6Path.ClosePath();


			//// General Declarations
			var context = UIGraphics.GetCurrentContext();

			//// Scale and Fit Drawing

			context.SaveState();
			// The state is saved before ScaleTo and restored after the last fill, so changes made
			// in between stay inside this drawing. ScaleTo gets all six paths before any Fill. A
			// path built above but left out of this call is filled without whatever ScaleTo
			// applies to the others.
			ScaleTo(context, rect, aspectScale, center, bezierPath, bezier2Path, bezier3Path, bezier4Path, bezier5Path, bezier6Path);
            // Light, opaque colour for bezierPath, bezier3Path and bezier6Path. Together these
            // cover x from about 22.09 to 39.72, the right part of the drawing.
            UIColor.FromRGBA(0.098f, 0.616f, 0.859f, 1.000f).SetFill();
            bezierPath.Fill();
            bezier3Path.Fill();
            bezier6Path.Fill();
            // SetFill replaces the fill colour for every later Fill, so this switch must come
            // after the light group's fills. The dark paths cover x from about 0.19 to 22.29, the
            // left part.
            UIColor.FromRGBA(0.016f, 0.204f, 0.522f, 1.000f).SetFill();
            bezier2Path.Fill();
            bezier4Path.Fill();
            bezier5Path.Fill();
            // Closes the SaveState made before ScaleTo. Without this matching restore, the
            // caller's context would keep any state changed since that save.
            context.RestoreState();
        }

    }

}
