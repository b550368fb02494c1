/*
 * Draws fixed vector icons (a speaker at two volume levels, a funnel, and a rotated square around
 * a glyph shape) into the current graphics context, using hard-coded path coordinates in each
 * icon's own design space. Each method obtains the context from UIGraphics.GetCurrentContext,
 * saves its state, and changes the CTM so those coordinates land at the requested place and size.
 * It then fills closed Bezier paths in the given colors and restores the state before returning.
 * Callers must invoke these methods while a current drawing context exists, for example inside a
 * view's draw pass.
 */
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using AppKit;
using CoreGraphics;
using Foundation;
using System;

namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		/// <summary>
		/// Draws a speaker with two wave arcs. Translating before scaling maps a design point p to
		/// origin + scale * p, so with origin (10, 10) and scale 2 the speaker tip at (28.28, 5.69)
		/// lands at about (66.56, 21.38).
		/// </summary>
		public static void DrawVolumeMedium(NSColor color, CGPoint origin, float scale = 1f)
		{
			// All drawing below goes to this context, so the CTM changes stay local only because
			// of the SaveState/RestoreState pair around them.
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();
			context.TranslateCTM(origin.X, origin.Y);
			context.ScaleCTM(scale, scale);

			// Two subpaths make the speaker: an outer trapezoid and an inner one traced in the
			// opposite direction. The inner one therefore cuts a hole, and the fill draws an
			// outline rather than a solid shape.
			var speakerPath = new UIBezierPath();
			speakerPath.MoveTo(new CGPoint(10.55f, 31));
			speakerPath.AddLineTo(new CGPoint(28.28f, 42.3f));
			speakerPath.AddLineTo(new CGPoint(28.28f, 5.69f));
			speakerPath.AddLineTo(new CGPoint(10.55f, 17));
			speakerPath.AddLineTo(new CGPoint(10.55f, 31));
			speakerPath.ClosePath();
			speakerPath.MoveTo(new CGPoint(14.09f, 18.93f));
			speakerPath.AddLineTo(new CGPoint(24.75f, 12.13f));
			speakerPath.AddLineTo(new CGPoint(24.75f, 35.86f));
			speakerPath.AddLineTo(new CGPoint(14.09f, 29.06f));
			speakerPath.AddLineTo(new CGPoint(14.09f, 18.94f));
			speakerPath.AddLineTo(new CGPoint(14.09f, 18.93f));
			speakerPath.ClosePath();
			speakerPath.MiterLimit = 4;

			color.SetFill();
			speakerPath.Fill();

			// The small bar at x 3.97 to 7.52 sits just left of the speaker's narrow edge at x
			// 10.55 and matches its height, from y 17 to 31.
			var rectanglePath = UIBezierPath.FromRect(new CGRect(3.97f, 17f, 3.55f, 14f));
			color.SetFill();
			rectanglePath.Fill();

			// This is the outer wave. Each wave is a closed crescent made of a short 2-unit
			// diagonal step, an inner curve, another step back out, and an outer curve back to the
			// start.
			var path = new UIBezierPath();
			path.MoveTo(new CGPoint(41.36f, 13.25f));
			path.AddLineTo(new CGPoint(39.36f, 15.25f));
			path.AddLineTo(new CGPoint(39.33f, 15.23f));
			path.AddCurveToPoint(new CGPoint(41f, 31.11f), new CGPoint(44.18f, 19.15f), new CGPoint(44.92f, 26.26f));
			path.AddCurveToPoint(new CGPoint(39.33f, 32.77f), new CGPoint(40.5f, 31.72f), new CGPoint(39.94f, 32.28f));
			path.AddLineTo(new CGPoint(41.36f, 34.75f));
			path.AddLineTo(new CGPoint(41.31f, 34.79f));
			path.AddCurveToPoint(new CGPoint(43.05f, 14.94f), new CGPoint(47.27f, 29.79f), new CGPoint(48.05f, 20.9f));
			path.AddCurveToPoint(new CGPoint(41.5f, 13.37f), new CGPoint(42.57f, 14.38f), new CGPoint(42.05f, 13.85f));
			path.AddLineTo(new CGPoint(41.36f, 13.25f));
			path.ClosePath();
			path.MiterLimit = 4;

			color.SetFill();
			path.Fill();

			// This is the inner wave, smaller and closer to the speaker.
			var path2 = new UIBezierPath();
			path2.MoveTo(new CGPoint(36.51f, 18.1f));
			path2.AddLineTo(new CGPoint(34.51f, 20.1f));
			path2.AddLineTo(new CGPoint(34.51f, 20.1f));
			path2.AddCurveToPoint(new CGPoint(36.15f, 26.2f), new CGPoint(36.65f, 21.33f), new CGPoint(37.38f, 24.06f));
			path2.AddCurveToPoint(new CGPoint(34.51f, 27.83f), new CGPoint(35.76f, 26.87f), new CGPoint(35.19f, 27.44f));
			path2.AddLineTo(new CGPoint(36.51f, 29.83f));
			path2.AddLineTo(new CGPoint(36.49f, 29.85f));
			path2.AddCurveToPoint(new CGPoint(38.1f, 19.69f), new CGPoint(39.74f, 27.49f), new CGPoint(40.46f, 22.94f));
			path2.AddCurveToPoint(new CGPoint(36.49f, 18.08f), new CGPoint(37.65f, 19.07f), new CGPoint(37.1f, 18.53f));
			path2.AddLineTo(new CGPoint(36.51f, 18.1f));
			path2.ClosePath();
			path2.MiterLimit = 4;

			color.SetFill();
			path2.Fill();

			// Undoes the translate and scale so the caller's coordinate system is unchanged
			// afterwards.
			context.RestoreState();
		}

		/// <summary>
		/// Uses the same speaker, bar and two waves as DrawVolumeMedium, shifted by about (-3.57,
		/// +0.31); for example, the bar moves from x 3.97 to x 0.4. An extra outermost wave fills
		/// the space to the right.
		/// </summary>
		public static void DrawVolumeHigh(NSColor color, CGPoint origin, float scale = 1f)
		{
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();
			context.TranslateCTM(origin.X, origin.Y);
			context.ScaleCTM(scale, scale);

			// The outer and inner outlines wind in opposite directions, as in the medium icon, so
			// the speaker body is drawn hollow.
			var speakerPath = new UIBezierPath();
			speakerPath.MoveTo(new CGPoint(6.98f, 31.31f));
			speakerPath.AddLineTo(new CGPoint(24.7f, 42.61f));
			speakerPath.AddLineTo(new CGPoint(24.7f, 6));
			speakerPath.AddLineTo(new CGPoint(6.98f, 17.31f));
			speakerPath.AddLineTo(new CGPoint(6.98f, 31.31f));
			speakerPath.ClosePath();
			speakerPath.MoveTo(new CGPoint(10.52f, 19.24f));
			speakerPath.AddLineTo(new CGPoint(21.17f, 12.44f));
			speakerPath.AddLineTo(new CGPoint(21.17f, 36.17f));
			speakerPath.AddLineTo(new CGPoint(10.52f, 29.37f));
			speakerPath.AddLineTo(new CGPoint(10.52f, 19.25f));
			speakerPath.AddLineTo(new CGPoint(10.52f, 19.24f));
			speakerPath.ClosePath();
			speakerPath.MiterLimit = 4;

			color.SetFill();
			speakerPath.Fill();

			var rectanglePath = UIBezierPath.FromRect(new CGRect(0.4f, 17.31f, 3.55f, 14f));
			color.SetFill();
			rectanglePath.Fill();

			// This is the extra outermost wave that only this icon has. It reaches to about x 44.2
			// on its outer curve, while its control points extend further to x 51.94.
			var firstWavePath = new UIBezierPath();
			firstWavePath.MoveTo(new CGPoint(42.6f, 8.73f));
			firstWavePath.AddLineTo(new CGPoint(40.6f, 10.73f));
			firstWavePath.AddLineTo(new CGPoint(40.55f, 10.68f));
			firstWavePath.AddCurveToPoint(new CGPoint(42.33f, 36.16f), 
			                              new CGPoint(48.08f, 17.22f), 
			                              new CGPoint(48.87f, 28.63f));
			firstWavePath.AddCurveToPoint(new CGPoint(40.55f, 37.94f), 
			                              new CGPoint(41.78f, 36.79f), 
			                              new CGPoint(41.18f, 37.39f));
			firstWavePath.AddLineTo(new CGPoint(42.6f, 39.89f));
			firstWavePath.AddLineTo(new CGPoint(42.68f, 39.82f));
			firstWavePath.AddCurveToPoint(new CGPoint(44.23f, 10.35f), 
			                              new CGPoint(51.25f, 32.11f), 
			                              new CGPoint(51.94f, 18.91f));
			firstWavePath.AddCurveToPoint(new CGPoint(42.41f, 8.56f), 
			                              new CGPoint(43.66f, 9.71f), 
			                              new CGPoint(43.05f, 9.12f));
			firstWavePath.AddLineTo(new CGPoint(42.6f, 8.73f));
			firstWavePath.ClosePath();
			firstWavePath.MiterLimit = 4;

			color.SetFill();
			firstWavePath.Fill();

			// This wave matches the outer wave of DrawVolumeMedium, moved left by about 3.57.
			var secondWavePath = new UIBezierPath();
			secondWavePath.MoveTo(new CGPoint(37.79f, 13.56f));
			secondWavePath.AddLineTo(new CGPoint(35.78f, 15.56f));
			secondWavePath.AddLineTo(new CGPoint(35.76f, 15.54f));
			secondWavePath.AddCurveToPoint(new CGPoint(37.42f, 31.42f), new CGPoint(40.6f, 19.46f), new CGPoint(41.35f, 26.57f));
			secondWavePath.AddCurveToPoint(new CGPoint(35.76f, 33.08f), new CGPoint(36.93f, 32.03f), new CGPoint(36.37f, 32.59f));
			secondWavePath.AddLineTo(new CGPoint(37.79f, 35.06f));
			secondWavePath.AddLineTo(new CGPoint(37.73f, 35.1f));
			secondWavePath.AddCurveToPoint(new CGPoint(39.47f, 15.25f), new CGPoint(43.69f, 30.1f), new CGPoint(44.47f, 21.21f));
			secondWavePath.AddCurveToPoint(new CGPoint(37.92f, 13.68f), new CGPoint(39, 14.69f), new CGPoint(38.48f, 14.16f));
			secondWavePath.AddLineTo(new CGPoint(37.79f, 13.56f));
			secondWavePath.ClosePath();
			secondWavePath.MiterLimit = 4;

			color.SetFill();
			secondWavePath.Fill();

			// This wave matches the inner wave of DrawVolumeMedium, with the same shift.
			var thirdWavePath = new UIBezierPath();
			thirdWavePath.MoveTo(new CGPoint(32.93f, 18.41f));
			thirdWavePath.AddLineTo(new CGPoint(30.93f, 20.41f));
			thirdWavePath.AddLineTo(new CGPoint(30.94f, 20.41f));
			thirdWavePath.AddCurveToPoint(new CGPoint(32.57f, 26.51f), 
			                              new CGPoint(33.07f, 21.64f), 
			                              new CGPoint(33.8f, 24.37f));
			thirdWavePath.AddCurveToPoint(new CGPoint(30.94f, 28.14f), 
			                              new CGPoint(32.18f, 27.18f), 
			                              new CGPoint(31.62f, 27.75f));
			thirdWavePath.AddLineTo(new CGPoint(32.93f, 30.14f));
			thirdWavePath.AddLineTo(new CGPoint(32.91f, 30.16f));
			thirdWavePath.AddCurveToPoint(new CGPoint(34.52f, 20f), new CGPoint(36.16f, 27.8f), new CGPoint(36.88f, 23.25f));
			thirdWavePath.AddCurveToPoint(new CGPoint(32.91f, 18.39f), new CGPoint(34.07f, 19.38f), new CGPoint(33.53f, 18.84f));
			thirdWavePath.AddLineTo(new CGPoint(32.93f, 18.41f));
			thirdWavePath.ClosePath();
			thirdWavePath.MiterLimit = 4;

			color.SetFill();
			thirdWavePath.Fill();

			context.RestoreState();
		}

		/// <summary>
		/// Draws a funnel outline about 50 by 49 design units in size. The same
		/// translate-then-scale mapping applies, so the right rim corner (50, 0) at scale 2 and
		/// origin (10, 10) lands at (110, 10).
		/// </summary>
		public static void DrawFilter(NSColor color, CGPoint origin, float scale = 1f)
		{
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();
			context.TranslateCTM(origin.X, origin.Y);
			context.ScaleCTM(scale, scale);

			// The first subpath is the outer funnel, running from the left rim down the left side,
			// across the stem tip, and up the right side. The second subpath, starting below, runs
			// the other way round and becomes the hollow interior.
			var path = new UIBezierPath();
			path.MoveTo(new CGPoint(0, 0));
			path.AddLineTo(new CGPoint(18.58f, 24.66f));
			path.AddLineTo(new CGPoint(18.58f, 49));
			path.AddLineTo(new CGPoint(31.32f, 41.71f));
			path.AddLineTo(new CGPoint(31.32f, 24.66f));
			path.AddLineTo(new CGPoint(50, 0));
			path.AddLineTo(new CGPoint(0, 0));
			path.AddLineTo(new CGPoint(0, 0));
			path.ClosePath();
			// The inner outline is inset from the outer one, from x 9.55 to 40.34 at the rim and
			// 22.4 to 27.6 in the stem. This leaves the funnel walls visible.
			path.MoveTo(new CGPoint(27.6f, 23.48f));
			path.AddLineTo(new CGPoint(27.6f, 39.56f));
			path.AddLineTo(new CGPoint(22.4f, 42.57f));
			path.AddLineTo(new CGPoint(22.4f, 23.48f));
			path.AddLineTo(new CGPoint(9.55f, 6.43f));
			path.AddLineTo(new CGPoint(40.34f, 6.43f));
			path.AddLineTo(new CGPoint(27.6f, 23.48f));
			path.ClosePath();
			path.MiterLimit = 4;

			color.SetFill();
			path.Fill();

			context.RestoreState();
		}

		/// <summary>
		/// Takes no origin, so the icon is placed wherever the caller's CTM currently puts (0, 0).
		/// It covers roughly 100 by 100 units at scale 1.
		/// </summary>
		public static void DrawPhaseOneIcon(float scale = 1f, NSColor strokeColor = null, 
											NSColor fillColor = null)
		{
			var context = UIGraphics.GetCurrentContext();

			// A null color argument falls back to the shared palette value, so callers can omit
			// either color.
			strokeColor = strokeColor ?? Colors.GreyLight;
			fillColor = fillColor ?? Colors.White;

			// The outer save covers the scale that applies to everything drawn here; the matching
			// RestoreState is the last call in the method.
			context.SaveState();
			context.ScaleCTM(scale, scale);

			// The inner save keeps the translate and rotate confined to the square. Without it,
			// the glyph paths below would also be drawn rotated and offset.
			context.SaveState();
			context.TranslateCTM(50.3f, 50.3f);
			// Converts -45 degrees to radians, which gives about -0.785.
			context.RotateCTM(-45 * (nfloat)Math.PI / 180);

			// The square is centered on the translated origin with half side 34.15. Rotated 45
			// degrees, its corners sit 48.3 from the center, reaching about 2.0 to 98.6 on each
			// axis around the point (50.3, 50.3). Half the 1.98 stroke width adds about 1 unit
			// more on each side.
			var boulderPath = UIBezierPath.FromRect(new CGRect(-34.15f, -34.15f, 68.3f, 68.3f));
			strokeColor.SetStroke();
			boulderPath.LineWidth = 1.98f;
			boulderPath.Stroke();

			context.RestoreState();

			// The path named letterP holds three closed subpaths filled together. The first two
			// are rounded outlines with opposite winding, so together they fill as a ring.
			var letterP = new UIBezierPath();
			letterP.MoveTo(new CGPoint(39.47f, 39.65f));
			letterP.AddCurveToPoint(new CGPoint(42.62f, 35.83f), new CGPoint(39.47f, 36.88f), new CGPoint(40.68f, 35.83f));
			letterP.AddCurveToPoint(new CGPoint(45.77f, 39.65f), new CGPoint(44.55f, 35.83f), new CGPoint(45.77f, 36.88f));
			letterP.AddLineTo(new CGPoint(45.77f, 60.55f));
			letterP.AddCurveToPoint(new CGPoint(42.62f, 64.37f), new CGPoint(45.77f, 63.32f), new CGPoint(44.55f, 64.37f));
			letterP.AddCurveToPoint(new CGPoint(39.47f, 60.55f), new CGPoint(40.68f, 64.37f), new CGPoint(39.47f, 63.32f));
			letterP.AddLineTo(new CGPoint(39.47f, 39.65f));
			letterP.ClosePath();

			// This outer rounded outline spans x 33.39 to 51.85 and y 30.3 to 69.9, around the
			// inner one at x 39.47 to 45.77.
			letterP.MoveTo(new CGPoint(33.39f, 60.17f));
			letterP.AddCurveToPoint(new CGPoint(42.62f, 69.9f), new CGPoint(33.39f, 66.36f), new CGPoint(36.65f, 69.9f));
			letterP.AddCurveToPoint(new CGPoint(51.85f, 60.17f), new CGPoint(48.59f, 69.9f), new CGPoint(51.85f, 66.36f));
			letterP.AddLineTo(new CGPoint(51.85f, 40.03f));
			letterP.AddCurveToPoint(new CGPoint(42.62f, 30.3f), new CGPoint(51.85f, 33.84f), new CGPoint(48.59f, 30.3f));
			letterP.AddCurveToPoint(new CGPoint(33.39f, 40.03f), new CGPoint(36.65f, 30.3f), new CGPoint(33.39f, 33.84f));
			letterP.AddLineTo(new CGPoint(33.39f, 60.17f));
			letterP.ClosePath();
			
			// The third subpath is a separate shape to the right of the ring, spanning x 56.08 to
			// 66.86.
			letterP.MoveTo(new CGPoint(56.08f, 39.92f));
			letterP.AddLineTo(new CGPoint(60.78f, 39.92f));
			letterP.AddLineTo(new CGPoint(60.78f, 69.46f));
			letterP.AddLineTo(new CGPoint(66.86f, 69.46f));
			letterP.AddLineTo(new CGPoint(66.86f, 30.74f));
			letterP.AddLineTo(new CGPoint(62.77f, 30.74f));
			letterP.AddCurveToPoint(new CGPoint(56.08f, 35.61f), new CGPoint(61.83f, 33.34f), new CGPoint(60.78f, 35.61f));
			letterP.AddLineTo(new CGPoint(56.08f, 39.92f));
			letterP.ClosePath();
			letterP.MiterLimit = 4;

			fillColor.SetFill();
			letterP.Fill();

			// Removes the scale applied at the start, leaving the caller's state as it was.
			context.RestoreState();
		}
	}
}
