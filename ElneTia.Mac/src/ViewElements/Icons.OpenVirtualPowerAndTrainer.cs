/*
 * Draws three fixed vector icons into a Core Graphics context, using hard-coded path coordinates
 * that lie roughly in a 50 by 50 unit box. Each method builds its paths and saves the context
 * state. It then changes how the paths map to the output: DrawOpenDuotone does this through
 * ScaleTo, and the other two use ScaleCTM. It fills the paths with the given color or a default,
 * then restores the state so the scaling does not carry over to later drawing. Nothing is cached,
 * so every call rebuilds the paths, and a graphics context must be current or passed in.
 */
using System;
using CoreGraphics;
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		/// <summary>
		/// Fills a two-tone icon into rect. path73 is a square frame band 4.76 units wide with an
		/// opening around the corner near (42.86, 7.14). path74 is a corner bracket at (50, 0) with
		/// a diagonal bar running back to about (21, 29). aspectScale and center are only forwarded
		/// to ScaleTo together with both paths.
		/// </summary>
		public static void DrawOpenDuotone(CGRect rect, NSColor color = null, bool aspectScale = true, bool center = false)
		{
			var path73Path = new NSBezierPath() { MiterLimit = 4 };
			path73Path.MoveTo(new CGPoint(42.86f, 47.62f));
			path73Path.AddLineTo(new CGPoint(42.86f, 50f));
			path73Path.AddLineTo(new CGPoint(0f, 50f));
			path73Path.AddLineTo(new CGPoint(0f, 7.14f));
			path73Path.AddLineTo(new CGPoint(21.43f, 7.14f));
			path73Path.AddLineTo(new CGPoint(21.43f, 11.91f));
			path73Path.AddLineTo(new CGPoint(4.76f, 11.91f));
			path73Path.AddLineTo(new CGPoint(4.76f, 45.24f));
			path73Path.AddLineTo(new CGPoint(38.09f, 45.24f));
			path73Path.AddLineTo(new CGPoint(38.09f, 28.57f));
			path73Path.AddLineTo(new CGPoint(42.86f, 28.57f));
			path73Path.AddLineTo(new CGPoint(42.86f, 47.62f));
			path73Path.ClosePath();

			NSBezierPath path74Path = new NSBezierPath() { MiterLimit = 4 };
			path74Path.MoveTo(new CGPoint(45.24f, 7.89f));
			path74Path.AddLineTo(new CGPoint(45.24f, 21.43f));
			path74Path.AddLineTo(new CGPoint(50f, 21.43f));
			path74Path.AddLineTo(new CGPoint(50f, 0f));
			path74Path.AddLineTo(new CGPoint(28.57f, 0f));
			path74Path.AddLineTo(new CGPoint(28.57f, 4.76f));
			path74Path.AddLineTo(new CGPoint(41.63f, 4.76f));
			path74Path.AddLineTo(new CGPoint(19.44f, 26.95f));
			path74Path.AddLineTo(new CGPoint(22.81f, 30.32f));
			path74Path.AddLineTo(new CGPoint(45.24f, 7.89f));
			path74Path.ClosePath();

			var context = UIGraphics.GetCurrentContext();

			// The state is saved before ScaleTo, so any transform it sets on the context is
			// dropped again by RestoreState at the end.
			context.SaveState();

			ScaleTo(context, rect, aspectScale, center, path73Path, path74Path);

			// The null fallback is written back into color because both the frame fill and the
			// GetRgba call below read this variable.
			color = color ?? Colors.GreyMedium;

			color.SetFill();
			path73Path.Fill();

			nfloat r, g, b, a;
			color.GetRgba(out r, out g, out b, out a);

			// Each color channel is multiplied by 0.667 while alpha is kept, so the bracket is a
			// darker shade of the frame at the same opacity. For example, r, g, b = 0.6, 0.9, 0.3
			// become about 0.40, 0.60, 0.20.
			UIColor.FromRGBA(r * (float)0.667, g * (float)0.667, b * (float)0.667, (float)a).SetFill();
			path74Path.Fill();

			context.RestoreState();
		}

		/// <summary>
		/// Draws one compound path from a fixed origin with no target rect. scaleSize multiplies
		/// every coordinate, so with scaleSize 0.5 the shape, which spans about 0 to 50 units,
		/// covers about 25 by 25 points. This method always draws into the current context.
		/// </summary>
		public static void DrawVirtualPowerIcon(float scaleSize, NSColor color = null)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			// ScaleCTM comes after SaveState so that RestoreState removes the scaling. Without
			// that pair, later drawing in the same context would stay scaled.
			context.ScaleCTM(scaleSize, scaleSize);

															//// FlatPower
			UIBezierPath flatPowerPath = new UIBezierPath();
			// The first subpath is a closed circle of radius 3.5 centred on (24.9, 25.1), built
			// from four Bézier quarter arcs.
			flatPowerPath.MoveTo(new CGPoint(24.9f, 21.6f));
			flatPowerPath.AddCurveToPoint(new CGPoint(28.4f, 25.1f), new CGPoint(26.8f, 21.6f), new CGPoint(28.4f, 23.2f));
			flatPowerPath.AddCurveToPoint(new CGPoint(24.9f, 28.6f), new CGPoint(28.4f, 27f), new CGPoint(26.8f, 28.6f));
			flatPowerPath.AddCurveToPoint(new CGPoint(21.4f, 25.1f), new CGPoint(23f, 28.6f), new CGPoint(21.4f, 27f));
			flatPowerPath.AddCurveToPoint(new CGPoint(24.9f, 21.6f), new CGPoint(21.4f, 23.2f), new CGPoint(23f, 21.6f));
			flatPowerPath.ClosePath();
			// The subpaths from here through the one starting at (43.4, 6.6) are outlines lying in
			// the band y 0.2 to 13.5, clear of the ring drawn last.
			flatPowerPath.MoveTo(new CGPoint(27.3f, 0.3f));
			flatPowerPath.AddLineTo(new CGPoint(16.8f, 0.3f));
			flatPowerPath.AddLineTo(new CGPoint(12f, 9.2f));
			flatPowerPath.AddLineTo(new CGPoint(11.1f, 0.3f));
			flatPowerPath.AddLineTo(new CGPoint(6.8f, 0.3f));
			flatPowerPath.AddLineTo(new CGPoint(8.8f, 13.5f));
			flatPowerPath.AddLineTo(new CGPoint(13.8f, 13.5f));
			flatPowerPath.AddLineTo(new CGPoint(19.6f, 3.7f));
			flatPowerPath.AddLineTo(new CGPoint(17.5f, 13.5f));
			flatPowerPath.AddLineTo(new CGPoint(21.5f, 13.5f));
			flatPowerPath.AddLineTo(new CGPoint(22.4f, 9.3f));
			flatPowerPath.AddLineTo(new CGPoint(25.4f, 9.3f));
			flatPowerPath.AddCurveToPoint(new CGPoint(31.3f, 4.1f), new CGPoint(30f, 9.3f), new CGPoint(31.3f, 6.1f));
			flatPowerPath.AddCurveToPoint(new CGPoint(27.5f, 0.2f), new CGPoint(31.3f, 2f), new CGPoint(29.6f, 0.2f));
			flatPowerPath.AddCurveToPoint(new CGPoint(27.3f, 0.3f), new CGPoint(27.3f, 0.3f), new CGPoint(27.3f, 0.3f));
			flatPowerPath.ClosePath();
			// This small closed loop lies inside the preceding outline, so under the even-odd rule
			// it is cut out as a hole rather than filled.
			flatPowerPath.MoveTo(new CGPoint(25.5f, 5.9f));
			flatPowerPath.AddLineTo(new CGPoint(23.1f, 5.9f));
			flatPowerPath.AddLineTo(new CGPoint(23.6f, 3.8f));
			flatPowerPath.AddLineTo(new CGPoint(26f, 3.8f));
			flatPowerPath.AddCurveToPoint(new CGPoint(27.1f, 4.5f), new CGPoint(26.5f, 3.7f), new CGPoint(27f, 4f));
			flatPowerPath.AddCurveToPoint(new CGPoint(27.1f, 4.7f), new CGPoint(27.1f, 4.6f), new CGPoint(27.1f, 4.6f));
			flatPowerPath.AddCurveToPoint(new CGPoint(25.5f, 5.9f), new CGPoint(26.9f, 5.4f), new CGPoint(26.2f, 5.9f));
			flatPowerPath.ClosePath();
			flatPowerPath.MoveTo(new CGPoint(43.4f, 6.6f));
			flatPowerPath.AddLineTo(new CGPoint(46.6f, 0.4f));
			flatPowerPath.AddLineTo(new CGPoint(35.6f, 0.4f));
			flatPowerPath.AddLineTo(new CGPoint(32.3f, 13.5f));
			flatPowerPath.AddLineTo(new CGPoint(38.5f, 13.5f));
			flatPowerPath.AddCurveToPoint(new CGPoint(34.9f, 25.1f), new CGPoint(38.5f, 13.5f), new CGPoint(34.2f, 26.5f));
			flatPowerPath.AddLineTo(new CGPoint(49.7f, 6.6f));
			flatPowerPath.AddLineTo(new CGPoint(43.4f, 6.6f));
			flatPowerPath.ClosePath();
			// The last subpath is a band a few units thick around the circle's centre. It is
			// traced along its inner edge from (44.9, 18.2) and back along its outer edge from
			// (4.8, 10.9), leaving open the side near y = 0 where the outlines above sit.
			flatPowerPath.MoveTo(new CGPoint(44.9f, 18.2f));
			flatPowerPath.AddCurveToPoint(new CGPoint(31.9f, 45.1f), new CGPoint(48.7f, 29.2f), new CGPoint(42.9f, 41.2f));
			flatPowerPath.AddCurveToPoint(new CGPoint(5f, 32.1f), new CGPoint(20.9f, 49f), new CGPoint(8.9f, 43.1f));
			flatPowerPath.AddCurveToPoint(new CGPoint(3.8f, 25.1f), new CGPoint(4.2f, 29.8f), new CGPoint(3.8f, 27.5f));
			flatPowerPath.AddCurveToPoint(new CGPoint(5.6f, 16.6f), new CGPoint(3.8f, 22.2f), new CGPoint(4.4f, 19.3f));
			flatPowerPath.AddLineTo(new CGPoint(4.8f, 10.9f));
			flatPowerPath.AddCurveToPoint(new CGPoint(10.8f, 45.2f), new CGPoint(-3f, 22f), new CGPoint(-0.3f, 37.4f));
			flatPowerPath.AddCurveToPoint(new CGPoint(45.1f, 39.2f), new CGPoint(21.9f, 53f), new CGPoint(37.3f, 50.3f));
			flatPowerPath.AddCurveToPoint(new CGPoint(49.6f, 25.1f), new CGPoint(48f, 35.1f), new CGPoint(49.6f, 30.1f));
			flatPowerPath.AddCurveToPoint(new CGPoint(47.4f, 15.1f), new CGPoint(49.6f, 21.7f), new CGPoint(48.9f, 18.2f));
			flatPowerPath.AddLineTo(new CGPoint(44.9f, 18.2f));
			flatPowerPath.ClosePath();
			flatPowerPath.MiterLimit = 4;

			// Even-odd filling leaves any area covered by an even number of subpaths unfilled,
			// which turns the nested loop into a hole. Under nonzero winding, the result would
			// depend on the direction in which each loop is traced.
			flatPowerPath.UsesEvenOddFillRule = true;

			// A null color falls back to Colors.White.
			color = color ?? Colors.White;

			color.SetFill();
			flatPowerPath.Fill();

			context.RestoreState();
		}

		/// <summary>
		/// context is optional, and when null it is taken from the current graphics context.
		/// SaveState, ScaleCTM and RestoreState act on that context, while the fills below are
		/// issued through the path objects. scaleSize works as in DrawVirtualPowerIcon.
		/// </summary>
		public static void DrawElectronicTrainerIcon(float scaleSize, NSColor color = null, CGContext context = null)
		{
			if (context == null)
			{
				context = UIGraphics.GetCurrentContext();
			}
			context.SaveState();
			context.ScaleCTM(scaleSize, scaleSize);
			// Icon_ElectronicTrainer
			UIBezierPath iconElectronicTrainer2Path = new UIBezierPath();
			// The first path has a round end near (25, 25) and a thin bar to a loop around roughly
			// (10, 43). A second leg runs from (24.2, 30.69) down to the edge at y 49.69.
			iconElectronicTrainer2Path.MoveTo(new CGPoint(26f, 28.26f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(25.98f, 28.27f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(28.3f, 23.91f), new CGPoint(27.82f, 27.7f), new CGPoint(28.86f, 25.75f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(23.94f, 21.59f), new CGPoint(27.73f, 22.07f), new CGPoint(25.78f, 21.03f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(21.47f, 24.87f), new CGPoint(22.49f, 22.03f), new CGPoint(21.5f, 23.36f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(12.67f, 36.54f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(12.69f, 36.55f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(3.29f, 39.98f), new CGPoint(9.15f, 34.9f), new CGPoint(4.94f, 36.43f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(6.71f, 49.38f), new CGPoint(1.63f, 43.52f), new CGPoint(3.17f, 47.73f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(16.12f, 45.96f), new CGPoint(10.25f, 51.04f), new CGPoint(14.47f, 49.5f));
			iconElectronicTrainer2Path.AddCurveToPoint(new CGPoint(16.47f, 40.9f), new CGPoint(16.86f, 44.37f), new CGPoint(16.98f, 42.57f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(21.47f, 34.24f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(32.06f, 49.69f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(37.2f, 49.69f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(24.2f, 30.69f));
			iconElectronicTrainer2Path.AddLineTo(new CGPoint(26f, 28.26f));
			iconElectronicTrainer2Path.ClosePath();
			iconElectronicTrainer2Path.MiterLimit = 4;

			// The second path is an arc around roughly (25, 23) that runs from near (2.7, 35.3)
			// over y = 0.31 to near (38.7, 45.4). Its two ends stop on the large-y side, where the
			// first path's legs reach y 49.69.
			UIBezierPath iconElectronicTrainer1Path = new UIBezierPath();
			iconElectronicTrainer1Path.MoveTo(new CGPoint(25f, 0.31f));
			iconElectronicTrainer1Path.AddLineTo(new CGPoint(24.95f, 0.31f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(0.37f, 24.89f), new CGPoint(11.38f, 0.31f), new CGPoint(0.37f, 11.31f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(2.68f, 35.28f), new CGPoint(0.37f, 28.48f), new CGPoint(1.16f, 32.02f));
			iconElectronicTrainer1Path.AddLineTo(new CGPoint(2.67f, 35.41f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(5.68f, 33.39f), new CGPoint(3.55f, 34.57f), new CGPoint(4.56f, 33.88f));
			iconElectronicTrainer1Path.AddLineTo(new CGPoint(5.77f, 33.48f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(16.46f, 5.64f), new CGPoint(1.03f, 22.84f), new CGPoint(5.82f, 10.37f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(44.3f, 16.33f), new CGPoint(27.1f, 0.9f), new CGPoint(39.56f, 5.68f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(36.83f, 42.39f), new CGPoint(48.47f, 25.68f), new CGPoint(45.31f, 36.66f));
			iconElectronicTrainer1Path.AddLineTo(new CGPoint(38.6f, 45.46f));
			iconElectronicTrainer1Path.AddLineTo(new CGPoint(38.78f, 45.34f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(45.42f, 11.16f), new CGPoint(50.05f, 37.74f), new CGPoint(53.03f, 22.44f));
			iconElectronicTrainer1Path.AddCurveToPoint(new CGPoint(24.58f, 0.31f), new CGPoint(40.76f, 4.25f), new CGPoint(32.92f, 0.17f));
			iconElectronicTrainer1Path.AddLineTo(new CGPoint(25f, 0.31f));
			iconElectronicTrainer1Path.ClosePath();
			iconElectronicTrainer1Path.MiterLimit = 4;

			// Each path is filled by its own call, so the even-odd rule applies only within a
			// path, and the two shapes do not cut holes in each other where they overlap.
			iconElectronicTrainer2Path.UsesEvenOddFillRule = true;
			iconElectronicTrainer1Path.UsesEvenOddFillRule = true;

			color = color ?? Colors.White;

			// Both paths take the same fill color, so this icon is single-toned, unlike
			// DrawOpenDuotone.
			color.SetFill();
			iconElectronicTrainer2Path.Fill();
			iconElectronicTrainer1Path.Fill();

			// Restoring here undoes the ScaleCTM applied to whichever context was chosen above,
			// including one passed in by the caller.
			context.RestoreState();
		}
	}
}
