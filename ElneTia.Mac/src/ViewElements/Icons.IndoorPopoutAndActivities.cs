/*
 * Draws vector icons by building NSBezierPath outlines from fixed coordinates and filling them in
 * the current graphics context, using the caller's color or a default. Each public method saves
 * the context state, builds or receives a path, and transforms the context so the design-space
 * coordinates land in the target rectangle. It then fills the path and restores the state. The
 * cycling and generic-activity icons leave that transform to the shared ScaleTo helper, while the
 * popout icon computes its own scale from a 50-by-50 design space. Calls need a current drawing
 * context to paint into.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	/// <summary>
	/// Icons generated from paint code.
	/// </summary>
	public static partial class Icons
	{
		/// <summary>
		/// Fills the cycling outline into rect, using Colors.Grey when color is null; center and
		/// aspectScale go unchanged to ScaleTo.
		/// </summary>
		public static void DrawIndoorCycling(CGRect rect, NSColor color = null, bool center = true, bool aspectScale = true)
		{
			//generated from paintcode
			CGContext context = UIGraphics.GetCurrentContext();
			// Pairs with RestoreState at the end, so the fill color and the transform applied by
			// ScaleTo do not carry over into whatever the caller draws next.
			context.SaveState();

			//// GetColors

			NSColor fillColor = color ?? Colors.Grey;
			fillColor.SetFill();

			// All points lie within about 0 to 49 horizontally and 0 to 30 vertically; they are
			// design-space units, not view points, until ScaleTo maps them.
			var iconPath = new NSBezierPath { MiterLimit = 4 };
			iconPath.MoveTo(new CGPoint(39.84, 11.42));
			iconPath.CurveTo(new CGPoint(36.73, 11.86), new CGPoint(38.79, 11.38), new CGPoint(37.73, 11.53));
			iconPath.AddLineTo(new CGPoint(33.4, 5.37));
			iconPath.AddLineTo(new CGPoint(33.48, 4));
			iconPath.AddLineTo(new CGPoint(36.68, 4.12));
			iconPath.CurveTo(new CGPoint(38.0, 5.2), new CGPoint(37.33, 4.1), new CGPoint(37.89, 4.56));
			iconPath.CurveTo(new CGPoint(37.0, 6.2), new CGPoint(37.85, 5.68), new CGPoint(37.48, 6.05));
			iconPath.AddLineTo(new CGPoint(37.0, 9.0));
			iconPath.CurveTo(new CGPoint(41.11, 5.16), new CGPoint(39.17, 9.0), new CGPoint(40.97, 7.32));
			iconPath.CurveTo(new CGPoint(37.29, 1.03), new CGPoint(41.12, 2.99), new CGPoint(39.45, 1.19));
			iconPath.AddLineTo(new CGPoint(37.29, 1.08));
			iconPath.AddLineTo(new CGPoint(30.79, 0.84));
			iconPath.AddLineTo(new CGPoint(30.63, 4.84));
			iconPath.AddLineTo(new CGPoint(18.74, 4.41));
			iconPath.AddLineTo(new CGPoint(18.03, 2.41));
			iconPath.AddLineTo(new CGPoint(20.22, 2.49));
			iconPath.AddLineTo(new CGPoint(20.29, 0.49));
			iconPath.AddLineTo(new CGPoint(12.29, 0.2));
			iconPath.AddLineTo(new CGPoint(12.22, 2.2));
			iconPath.AddLineTo(new CGPoint(14.83, 2.3));
			iconPath.AddLineTo(new CGPoint(16.23, 5.44));
			iconPath.AddLineTo(new CGPoint(13.0, 10.78));
			iconPath.CurveTo(new CGPoint(9.89, 10.15), new CGPoint(12.01, 10.39), new CGPoint(10.96, 10.17));
			iconPath.CurveTo(new CGPoint(1.9, 14.4), new CGPoint(6.66, 10.05), new CGPoint(3.62, 11.67));
			iconPath.CurveTo(new CGPoint(1.5, 23.45), new CGPoint(0.17, 17.14), new CGPoint(0.02, 20.58));
			iconPath.CurveTo(new CGPoint(0.45, 27.2), new CGPoint(0.44, 24.39), new CGPoint(0.03, 25.85));
			iconPath.CurveTo(new CGPoint(3.44, 29.7), new CGPoint(0.87, 28.55), new CGPoint(2.04, 29.53));
			iconPath.CurveTo(new CGPoint(6.95, 28.0), new CGPoint(4.85, 29.87), new CGPoint(6.22, 29.21));
			iconPath.CurveTo(new CGPoint(13.72, 27.41), new CGPoint(9.2, 28.7), new CGPoint(11.63, 28.49));
			iconPath.AddLineTo(new CGPoint(15.42, 29.75));
			iconPath.AddLineTo(new CGPoint(18.32, 29.75));
			iconPath.AddLineTo(new CGPoint(15.59, 26.32));
			iconPath.CurveTo(new CGPoint(18.52, 21.42), new CGPoint(17.09, 25.06), new CGPoint(18.12, 23.34));
			iconPath.AddLineTo(new CGPoint(25.35, 21.67));
			iconPath.AddLineTo(new CGPoint(32.18, 9.31));
			iconPath.AddLineTo(new CGPoint(34.18, 13.2));
			iconPath.CurveTo(new CGPoint(30.38, 20.2), new CGPoint(31.89, 14.82), new CGPoint(30.49, 17.4));
			iconPath.CurveTo(new CGPoint(39.15, 29.63), new CGPoint(30.2, 25.22), new CGPoint(34.13, 29.44));
			iconPath.CurveTo(new CGPoint(48.59, 20.87), new CGPoint(44.17, 29.81), new CGPoint(48.4, 25.89));
			iconPath.CurveTo(new CGPoint(39.84, 11.42), new CGPoint(48.78, 15.84), new CGPoint(44.86, 11.62));
			iconPath.ClosePath();
			// Each MoveTo after a ClosePath starts a new closed subpath in the same path object,
			// so one Fill paints all of them; how the inner subpaths combine with the outer shape
			// follows the path's winding rule, which this method leaves at its default.
			iconPath.MoveTo(new CGPoint(14.0, 15.06));
			iconPath.CurveTo(new CGPoint(15.79, 18.36), new CGPoint(15.07, 15.82), new CGPoint(15.73, 17.04));
			iconPath.AddLineTo(new CGPoint(12.0, 18.22));
			iconPath.AddLineTo(new CGPoint(14.0, 15.06));
			iconPath.ClosePath();
			iconPath.MoveTo(new CGPoint(9.87, 13.06));
			iconPath.CurveTo(new CGPoint(11.58, 13.39), new CGPoint(10.45, 13.09), new CGPoint(11.03, 13.2));
			iconPath.AddLineTo(new CGPoint(10.58, 15.06));
			iconPath.AddLineTo(new CGPoint(5.71, 23.0));
			iconPath.CurveTo(new CGPoint(4.23, 22.53), new CGPoint(5.26, 22.74), new CGPoint(4.75, 22.58));
			iconPath.CurveTo(new CGPoint(4.19, 16.09), new CGPoint(3.03, 20.56), new CGPoint(3.02, 18.08));
			iconPath.CurveTo(new CGPoint(9.83, 13.0), new CGPoint(5.36, 14.1), new CGPoint(7.52, 12.92));
			iconPath.AddLineTo(new CGPoint(9.87, 13.06));
			iconPath.ClosePath();
			iconPath.MoveTo(new CGPoint(9.37, 25.59));
			iconPath.CurveTo(new CGPoint(7.63, 25.27), new CGPoint(8.78, 25.57), new CGPoint(8.19, 25.46));
			iconPath.AddLineTo(new CGPoint(9.63, 21.89));
			iconPath.AddLineTo(new CGPoint(12.0, 25.09));
			iconPath.CurveTo(new CGPoint(9.37, 25.59), new CGPoint(11.17, 25.45), new CGPoint(10.27, 25.62));
			iconPath.ClosePath();
			iconPath.MoveTo(new CGPoint(11.57, 21.2));
			iconPath.AddLineTo(new CGPoint(15.64, 21.35));
			iconPath.CurveTo(new CGPoint(13.87, 24.27), new CGPoint(15.3, 22.45), new CGPoint(14.69, 23.46));
			iconPath.AddLineTo(new CGPoint(11.57, 21.2));
			iconPath.ClosePath();
			iconPath.MoveTo(new CGPoint(18.63, 18.46));
			iconPath.CurveTo(new CGPoint(15.46, 12.46), new CGPoint(18.53, 16.09), new CGPoint(17.36, 13.88));
			iconPath.AddLineTo(new CGPoint(17.65, 8.88));
			iconPath.AddLineTo(new CGPoint(22.26, 18.59));
			iconPath.AddLineTo(new CGPoint(18.63, 18.46));
			iconPath.ClosePath();
			iconPath.MoveTo(new CGPoint(24.63, 17.06));
			iconPath.AddLineTo(new CGPoint(20.06, 7.51));
			iconPath.AddLineTo(new CGPoint(29.79, 7.87));
			iconPath.AddLineTo(new CGPoint(24.63, 17.06));
			iconPath.ClosePath();
			iconPath.MoveTo(new CGPoint(39.26, 26.81));
			iconPath.CurveTo(new CGPoint(33.53, 22.57), new CGPoint(36.66, 26.73), new CGPoint(34.37, 25.04));
			iconPath.CurveTo(new CGPoint(35.48, 15.72), new CGPoint(32.69, 20.11), new CGPoint(33.47, 17.38));
			iconPath.AddLineTo(new CGPoint(38.22, 21.17));
			iconPath.CurveTo(new CGPoint(39.41, 21.96), new CGPoint(38.44, 21.63), new CGPoint(38.9, 21.93));
			iconPath.CurveTo(new CGPoint(40.42, 21.58), new CGPoint(39.78, 21.97), new CGPoint(40.15, 21.84));
			iconPath.CurveTo(new CGPoint(40.87, 20.6), new CGPoint(40.70, 21.33), new CGPoint(40.86, 20.97));
			iconPath.CurveTo(new CGPoint(40.70, 19.92), new CGPoint(40.87, 20.36), new CGPoint(40.81, 20.13));
			iconPath.AddLineTo(new CGPoint(38.0, 14.45));
			iconPath.CurveTo(new CGPoint(39.71, 14.25), new CGPoint(38.56, 14.3), new CGPoint(39.13, 14.24));
			iconPath.CurveTo(new CGPoint(45.04, 17.58), new CGPoint(41.95, 14.33), new CGPoint(43.99, 15.59));
			iconPath.CurveTo(new CGPoint(44.83, 23.86), new CGPoint(46.10, 19.56), new CGPoint(46.01, 21.95));
			iconPath.CurveTo(new CGPoint(39.28, 26.81), new CGPoint(43.64, 25.76), new CGPoint(41.52, 26.89));
			iconPath.AddLineTo(new CGPoint(39.26, 26.81));
			iconPath.ClosePath();

			// Fill uses the context transform in force when it runs, so ScaleTo has to come before
			// Fill, even though the points were added earlier.
			ScaleTo(context, rect, aspectScale, center, iconPath);

			iconPath.Fill();

			context.RestoreState();

		}


		/// <summary>
		/// Unlike the other icons this one takes no center flag: the artwork is pinned to rect's
		/// origin and scaled from there, and a null color fills black.
		/// </summary>
		public static void DrawPopoutIcon(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			//generated from paintcode
			// Resize to Target Frame		
			(color ?? NSColor.Black).SetFill();
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			// Clipping discards anything outside rect, for example when rounding the scale up
			// makes the 50-unit artwork slightly larger than the frame: a width of 50.3 gives
			// 1.006, rounded to 1.01, which draws 50.5 wide.
			context.ClipToRect(rect);
			// Translating before scaling makes the scale act around rect's origin, so design point
			// (0,0) lands on (rect.X, rect.Y).
			context.TranslateCTM(rect.X, rect.Y);
			// The artwork spans 50 by 50 units, so each factor is the target size over 50, rounded
			// to two decimals; a 100 by 60 rect gives 2.0 horizontally and 1.2 vertically.
			float resizedScaleX = (float)System.Math.Round((double)(rect.Width / (nfloat)50f), 2);
			float resizedScaleY = (float)System.Math.Round((double)(rect.Height / (nfloat)50f), 2);
			// With aspectScale the smaller factor is used for both axes, so the 100 by 60 example
			// draws at 1.2 both ways, a 60 by 60 square at the rect's origin; without it the icon
			// stretches to 2.0 by 1.2.
			if (aspectScale) resizedScaleX = resizedScaleY = System.Math.Min(resizedScaleX, resizedScaleY);
			context.ScaleCTM((nfloat)resizedScaleX, (nfloat)resizedScaleY);

			//Bezier
			var bezierPath = new NSBezierPath { MiterLimit = 4 };
			// The two shapes are built and filled one after the other, with the same color and
			// under the same transform.
			bezierPath.MoveTo(new CGPoint(34.4, 43.98));
			bezierPath.AddLineTo(new CGPoint(6.02, 43.98));
			bezierPath.AddLineTo(new CGPoint(6.02, 15.6));
			bezierPath.AddLineTo(new CGPoint(21.07, 15.6));
			bezierPath.AddLineTo(new CGPoint(21.07, 9.58));
			bezierPath.AddLineTo(new CGPoint(0.0, 9.58));
			bezierPath.AddLineTo(new CGPoint(0f, 50f));
			bezierPath.AddLineTo(new CGPoint(40.42, 50.0));
			bezierPath.AddLineTo(new CGPoint(40.42, 28.93));
			bezierPath.AddLineTo(new CGPoint(34.4, 28.93));
			bezierPath.AddLineTo(new CGPoint(34.4, 43.98));
			bezierPath.ClosePath();

			bezierPath.Fill();

			//Bezier 2
			var bezier2Path = new NSBezierPath { MiterLimit = 4 };
			// This shape's points also stay within 0 to 50, so both shapes fit the 50-unit square
			// the scale computation assumes.
			bezier2Path.MoveTo(new CGPoint(28.93, 0.0));
			bezier2Path.AddLineTo(new CGPoint(28.93, 6.02));
			bezier2Path.AddLineTo(new CGPoint(39.51, 6.02));
			bezier2Path.AddLineTo(new CGPoint(20.33, 25.2));
			bezier2Path.AddLineTo(new CGPoint(24.58, 29.46));
			bezier2Path.AddLineTo(new CGPoint(43.98, 10.06));
			bezier2Path.AddLineTo(new CGPoint(43.98, 21.07));
			bezier2Path.AddLineTo(new CGPoint(50.0, 21.07));
			bezier2Path.AddLineTo(new CGPoint(50f, 0f));
			bezier2Path.AddLineTo(new CGPoint(28.93, 0.0));
			bezier2Path.ClosePath();

			bezier2Path.Fill();

			// Restores the clip, translation and scale in one step.
			context.RestoreState();
		}

		/// <summary>
		/// Builds the outline in an 86 by 56 design space and leaves the save, scale, fill and
		/// restore to DrawPlannedActivityIcon, so a null color here ends up orange.
		/// </summary>
		public static void DrawGenericActivityIcon(CGRect rect, NSColor color = null, bool center = true, bool aspectScale = true)
		{
			// Five closed subpaths share one path: the first is traced with twelve line segments,
			// and the other four are rectangles whose tops differ while all reach down to y = 56.
			var bezierPath = new NSBezierPath { MiterLimit = 4 };
			bezierPath.MoveTo(new CGPoint(76.9, 9.1));
			bezierPath.AddLineTo(new CGPoint(76.9, 0.0));
			bezierPath.AddLineTo(new CGPoint(73.41, 0.0));
			bezierPath.AddLineTo(new CGPoint(73.41, 9.1));
			bezierPath.AddLineTo(new CGPoint(64.11, 9.1));
			bezierPath.AddLineTo(new CGPoint(64.11, 13.06));
			bezierPath.AddLineTo(new CGPoint(73.41, 13.06));
			bezierPath.AddLineTo(new CGPoint(73.41, 22.36));
			bezierPath.AddLineTo(new CGPoint(76.9, 22.36));
			bezierPath.AddLineTo(new CGPoint(76.9, 13.06));
			bezierPath.AddLineTo(new CGPoint(86.0, 13.06));
			bezierPath.AddLineTo(new CGPoint(86.0, 9.1));
			bezierPath.AddLineTo(new CGPoint(76.9, 9.1));
			bezierPath.ClosePath();
			bezierPath.MoveTo(new CGPoint(18.01, 0.0));
			bezierPath.AddLineTo(new CGPoint(26.15, 0.0));
			bezierPath.AddLineTo(new CGPoint(26.15, 56.0));
			bezierPath.AddLineTo(new CGPoint(18.01, 56.0));
			bezierPath.AddLineTo(new CGPoint(18.01, 0.0));
			bezierPath.ClosePath();
			bezierPath.MoveTo(new CGPoint(0.0, 22.36));
			bezierPath.AddLineTo(new CGPoint(8.14, 22.36));
			bezierPath.AddLineTo(new CGPoint(8.14, 56.0));
			bezierPath.AddLineTo(new CGPoint(0f, 56f));
			bezierPath.AddLineTo(new CGPoint(0.0, 22.36));
			bezierPath.ClosePath();
			bezierPath.MoveTo(new CGPoint(54.82, 22.36));
			bezierPath.AddLineTo(new CGPoint(62.95, 22.36));
			bezierPath.AddLineTo(new CGPoint(62.95, 56.0));
			bezierPath.AddLineTo(new CGPoint(54.82, 56.0));
			bezierPath.AddLineTo(new CGPoint(54.82, 22.36));
			bezierPath.ClosePath();
			bezierPath.MoveTo(new CGPoint(36.41, 37.2));
			bezierPath.AddLineTo(new CGPoint(44.55, 37.2));
			bezierPath.AddLineTo(new CGPoint(44.55, 56.0));
			bezierPath.AddLineTo(new CGPoint(36.41, 56.0));
			bezierPath.AddLineTo(new CGPoint(36.41, 37.2));
			bezierPath.ClosePath();

			// Named arguments fix which boolean is which, since passing them by position with
			// center and aspectScale swapped would still compile.
			DrawPlannedActivityIcon(rect, color, center: center, aspectScale: aspectScale, path: bezierPath);
		}

		/// <summary>
		/// Shared fill routine for a prebuilt path: it saves the state, lets ScaleTo transform the
		/// context from rect, aspectScale and center, fills with the given color or orange, and
		/// restores.
		/// </summary>
		private static void DrawPlannedActivityIcon(CGRect rect, NSColor color, bool center, bool aspectScale, NSBezierPath path)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			// The scale is applied before the fill color is set, but both happen inside the saved
			// state, so their order does not change the result.
			ScaleTo(context, rect, aspectScale, center, path);

			(color ?? NSColor.Orange).SetFill();
			path.Fill();

			// Without this restore the transform applied by ScaleTo would stay in the context and
			// distort the caller's later drawing.
			context.RestoreState();

		}
	}
}
