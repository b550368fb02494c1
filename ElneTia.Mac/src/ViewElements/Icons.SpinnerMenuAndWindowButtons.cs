/*
 * Static drawing routines fill vector icons into the context returned by
 * UIGraphics.GetCurrentContext: a twelve-spoke loading spinner, a close X, a three-bar menu, a
 * window-close X and a window-minimize bar. DrawIconLoadingSpinner, DrawIconClose and
 * DrawHamburgerMenu each save graphics state, translate to the given origin, draw, then restore,
 * so the caller's transform is unchanged afterwards. The spinner and the close X also scale.
 * DrawIconWindowClose and DrawIconWindowMinimize take no position and draw in white at the
 * context's current origin. The methods keep no state of their own, so they can be called in any
 * order inside a drawing pass.
 */
using System;
using CoreGraphics;
using AppKit;
using ElneTia.Mac.ViewElements;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode.Base;
using System.Diagnostics.CodeAnalysis;

namespace ElneTia.Mac.ViewElements {

	public static partial class Icons  {

		#region Drawing Methods

		/// <summary>
		/// Fills twelve spokes inside a 48-unit square centred on (24,24), then scaled from origin.
		/// One spoke is at 100% alpha, one at 80%, one at 60% and the other nine at 40%. The three
		/// bright spokes sit side by side, at about 30°, 60° and 90° from the x-high spoke toward y
		/// = 0, so the brightness trails off in one direction.
		/// </summary>
		public static void DrawIconLoadingSpinner (CGPoint origin, float scale = 1, NSColor color = null) {
			// Every translate, scale and rotate below is applied to this context, and the paths
			// are filled into it.
			CGContext context = UIGraphics.GetCurrentContext ();

			//// Resize To Target Frame
			{
				// This is paired with the RestoreState at the end of the block, so the translate
				// and scale do not leak into the caller's drawing.
				context.SaveState ();
				context.TranslateCTM (origin.X, origin.Y);
				// Scaling comes after translating, so origin is in the caller's units and scale
				// only sizes the shape. For example, origin (10,10) with scale 0.5 covers 10 to 34
				// on each axis.
				context.ScaleCTM ((nfloat)scale, (nfloat)scale);

				//// Color Declarations
				if (color == null) {
					// A null colour falls back to opaque white. Reassigning the parameter changes
					// only this local copy.
					color = UIColor.FromRGBA(1.000f, 1.000f, 1.000f, 1.000f);
				}
				NSColor color100 = color.ColorWithAlpha(1.000f);
				NSColor color80 = color.ColorWithAlpha(0.800f);
				NSColor color60 = color.ColorWithAlpha(0.600f);
				NSColor color40 = color.ColorWithAlpha(0.400f);
				// color40 and color401 to color408 share the 40% alpha, and each one fills exactly
				// one dim spoke. Changing one of them alters only that spoke.
				NSColor color401 = color.ColorWithAlpha(0.400f);
				NSColor color402 = color.ColorWithAlpha(0.400f);
				NSColor color403 = color.ColorWithAlpha(0.400f);
				NSColor color404 = color.ColorWithAlpha(0.400f);
				NSColor color405 = color.ColorWithAlpha(0.400f);
				NSColor color406 = color.ColorWithAlpha(0.400f);
				NSColor color407 = color.ColorWithAlpha(0.400f);
				NSColor color408 = color.ColorWithAlpha(0.400f);

				//// Line Drawing
				UIBezierPath lineRectanglePath = UIBezierPath.FromRoundedRect (new CGRect (34.17f, 22.15f, 13.85f, 3.7f), 1.85f);
				// This spoke is a rounded rectangle spanning x 34.17 to 48.02 and y 22.15 to
				// 25.85, centred on y = 24. The 1.85 corner radius rounds its ends.
				color408.SetFill ();
				lineRectanglePath.Fill ();

				//// LineBottom Drawing
				var lineBottomPath = new UIBezierPath();
				// A hand-built capsule spanning x 0 to 13.85 along y = 24, roughly the mirror of
				// the rounded-rectangle spoke across x = 24.
				lineBottomPath.MoveTo(new CGPoint(13.85f, 24.0f));
				lineBottomPath.AddCurveToPoint(new CGPoint(11.87f, 22.15f), new CGPoint(13.85f, 22.98f), new CGPoint(12.96f, 22.15f));
				lineBottomPath.AddLineTo(new CGPoint(1.98f, 22.15f));
				lineBottomPath.AddCurveToPoint(new CGPoint(0.0f, 24.0f), new CGPoint(0.89f, 22.15f), new CGPoint(0.0f, 22.98f));
				lineBottomPath.AddCurveToPoint(new CGPoint(1.98f, 25.85f), new CGPoint(0.0f, 25.02f), new CGPoint(0.89f, 25.85f));
				lineBottomPath.AddLineTo(new CGPoint(11.87f, 25.85f));
				lineBottomPath.AddCurveToPoint(new CGPoint(13.85f, 24.0f), new CGPoint(12.96f, 25.85f), new CGPoint(13.85f, 25.02f));
				lineBottomPath.AddLineTo(new CGPoint(13.85f, 24.0f));
				lineBottomPath.ClosePath();
				lineBottomPath.MiterLimit = 4.0f;

				lineBottomPath.UsesEvenOddFillRule = true;

				color402.SetFill ();
				lineBottomPath.Fill ();

				//// LineRight Drawing
				UIBezierPath lineRightPath = UIBezierPath.FromRoundedRect (new CGRect (22.15f, 34.18f, 3.7f, 13.85f), 1.8f);
				// A vertical spoke spanning x 22.15 to 25.85 and y 34.18 to 48.03. It is the
				// counterpart of the capsule filled at 60% further down.
				color405.SetFill ();
				lineRightPath.Fill ();

				//// LineTop Drawing
				var lineTopPath = new UIBezierPath();
				// A capsule spanning y 0 to 13.85 along x = 24, filled at 60% alpha.
				lineTopPath.MoveTo(new CGPoint(24.0f, 0.0f));
				lineTopPath.AddCurveToPoint(new CGPoint(22.15f, 1.98f), new CGPoint(22.98f, 0.0f), new CGPoint(22.15f, 0.89f));
				lineTopPath.AddLineTo(new CGPoint(22.15f, 11.87f));
				lineTopPath.AddCurveToPoint(new CGPoint(24.0f, 13.85f), new CGPoint(22.15f, 12.96f), new CGPoint(22.98f, 13.85f));
				lineTopPath.AddCurveToPoint(new CGPoint(25.85f, 11.87f), new CGPoint(25.02f, 13.85f), new CGPoint(25.85f, 12.96f));
				lineTopPath.AddLineTo(new CGPoint(25.85f, 1.98f));
				lineTopPath.AddCurveToPoint(new CGPoint(24.0f, 0.0f), new CGPoint(25.85f, 0.89f), new CGPoint(25.02f, 0.0f));
				lineTopPath.AddLineTo(new CGPoint(24.0f, 0.0f));
				lineTopPath.ClosePath();
				lineTopPath.MiterLimit = 4.0f;

				lineTopPath.UsesEvenOddFillRule = true;

				color60.SetFill ();
				lineTopPath.Fill ();

				//// Line Top Right Drawing
				var lineTopRightPath = new UIBezierPath();
				// A diagonal capsule running from about (33,18) out to (45,12). This is the only
				// spoke filled at full alpha.
				lineTopRightPath.MoveTo(new CGPoint(32.58f, 19.28f));
				lineTopRightPath.AddCurveToPoint(new CGPoint(35.37f, 20.03f), new CGPoint(33.14f, 20.26f), new CGPoint(34.39f, 20.6f));
				lineTopRightPath.AddLineTo(new CGPoint(44.21f, 14.91f));
				lineTopRightPath.AddCurveToPoint(new CGPoint(44.96f, 12.11f), new CGPoint(45.19f, 14.35f), new CGPoint(45.52f, 13.09f));
				lineTopRightPath.AddCurveToPoint(new CGPoint(42.17f, 11.35f), new CGPoint(44.4f, 11.12f), new CGPoint(43.15f, 10.79f));
				lineTopRightPath.AddLineTo(new CGPoint(33.33f, 16.47f));
				lineTopRightPath.AddCurveToPoint(new CGPoint(32.58f, 19.28f), new CGPoint(32.35f, 17.05f), new CGPoint(32.02f, 18.29f));
				lineTopRightPath.AddLineTo(new CGPoint(32.58f, 19.28f));
				lineTopRightPath.ClosePath();
				lineTopRightPath.MiterLimit = 4.0f;

				lineTopRightPath.UsesEvenOddFillRule = true;

				color100.SetFill ();
				lineTopRightPath.Fill ();

				//// Line Bottom Left
				var lineBottomLeftPath = new UIBezierPath();
				lineBottomLeftPath.MoveTo(new CGPoint(15.42f, 28.72f));
				lineBottomLeftPath.AddCurveToPoint(new CGPoint(12.63f, 27.97f), new CGPoint(14.86f, 27.74f), new CGPoint(13.61f, 27.4f));
				lineBottomLeftPath.AddLineTo(new CGPoint(3.79f, 33.09f));
				lineBottomLeftPath.AddCurveToPoint(new CGPoint(3.04f, 35.89f), new CGPoint(2.81f, 33.65f), new CGPoint(2.48f, 34.91f));
				lineBottomLeftPath.AddCurveToPoint(new CGPoint(5.83f, 36.65f), new CGPoint(3.6f, 36.88f), new CGPoint(4.85f, 37.21f));
				lineBottomLeftPath.AddLineTo(new CGPoint(14.67f, 31.53f));
				lineBottomLeftPath.AddCurveToPoint(new CGPoint(15.42f, 28.72f), new CGPoint(15.65f, 30.95f), new CGPoint(15.98f, 29.71f));
				lineBottomLeftPath.AddLineTo(new CGPoint(15.42f, 28.72f));
				lineBottomLeftPath.ClosePath();
				lineBottomLeftPath.MiterLimit = 4.0f;

				lineBottomLeftPath.UsesEvenOddFillRule = true;

				color403.SetFill ();
				lineBottomLeftPath.Fill ();

				//// Line Bottom Right
				context.SaveState ();
				// A nested save moves the origin to this spoke's centre and rotates by -30.1°.
				// Because the rectangle is centred on (0,0), spanning ±2.05 by ±7.15, it turns
				// about its own centre. The RestoreState below must stay, or every later spoke
				// would inherit the rotation.
				context.TranslateCTM ((nfloat)32.3f, (nfloat)38.75f);
				context.RotateCTM ((nfloat)(-30.1f * System.NMath.PI / 180));

				var lineBottomRightPath = UIBezierPath.FromRoundedRect (new CGRect (-2.05f, -7.15f, 4.1f, 14.3f), 2.0f);
				color406.SetFill ();
				lineBottomRightPath.Fill ();

				context.RestoreState ();

				//// Line Top Left
				context.SaveState ();
				// Same construction as the previous rotated spoke, reflected through the centre:
				// 48 − 32.3 = 15.7 and 48 − 38.75 = 9.25.
				context.TranslateCTM ((nfloat)15.7f, (nfloat)9.25f);
				context.RotateCTM ((nfloat)(-30.1f * System.NMath.PI / 180));

				var lineTopLeftPath = UIBezierPath.FromRoundedRect (new CGRect (-2.05f, -7.15f, 4.1f, 14.3f), 2.0f);
				color40.SetFill ();
				lineTopLeftPath.Fill ();

				context.RestoreState ();

				//// Line Top Right
				var lineBottomPath2 = new UIBezierPath();
				// Despite the variable name, this is the spoke next to the full-alpha one, running
				// from about (28,15) to (37,4). It is filled at 80%.
				lineBottomPath2.MoveTo(new CGPoint(28.72f, 15.42f));
				lineBottomPath2.AddCurveToPoint(new CGPoint(31.53f, 14.67f), new CGPoint(29.71f, 15.98f), new CGPoint(30.95f, 15.65f));
				lineBottomPath2.AddLineTo(new CGPoint(36.65f, 5.83f));
				lineBottomPath2.AddCurveToPoint(new CGPoint(35.89f, 3.04f), new CGPoint(37.21f, 4.85f), new CGPoint(36.88f, 3.62f));
				lineBottomPath2.AddCurveToPoint(new CGPoint(33.09f, 3.79f), new CGPoint(34.91f, 2.48f), new CGPoint(33.67f, 2.81f));
				lineBottomPath2.AddLineTo(new CGPoint(27.97f, 12.63f));
				lineBottomPath2.AddCurveToPoint(new CGPoint(28.72f, 15.42f), new CGPoint(27.4f, 13.61f), new CGPoint(27.74f, 14.86f));
				lineBottomPath2.AddLineTo(new CGPoint(28.72f, 15.42f));
				lineBottomPath2.ClosePath();
				lineBottomPath2.MiterLimit = 4.0f;

				lineBottomPath2.UsesEvenOddFillRule = true;

				color80.SetFill ();
				lineBottomPath2.Fill ();

				//// LineMidLeft Drawing
				var lineMidLeftPath = new UIBezierPath();
				// Point-reflection of the 80% spoke through (24,24): for example, (28.72,15.42)
				// maps to (19.28,32.58).
				lineMidLeftPath.MoveTo(new CGPoint(19.28f, 32.58f));
				lineMidLeftPath.AddCurveToPoint(new CGPoint(16.47f, 33.33f), new CGPoint(18.29f, 32.02f), new CGPoint(17.05f, 32.35f));
				lineMidLeftPath.AddLineTo(new CGPoint(11.35f, 42.17f));
				lineMidLeftPath.AddCurveToPoint(new CGPoint(12.11f, 44.96f), new CGPoint(10.79f, 43.15f), new CGPoint(11.12f, 44.38f));
				lineMidLeftPath.AddCurveToPoint(new CGPoint(14.91f, 44.21f), new CGPoint(13.09f, 45.52f), new CGPoint(14.33f, 45.19f));
				lineMidLeftPath.AddLineTo(new CGPoint(20.03f, 35.37f));
				lineMidLeftPath.AddCurveToPoint(new CGPoint(19.28f, 32.58f), new CGPoint(20.6f, 34.39f), new CGPoint(20.26f, 33.14f));
				lineMidLeftPath.AddLineTo(new CGPoint(19.28f, 32.58f));
				lineMidLeftPath.ClosePath();
				lineMidLeftPath.MiterLimit = 4.0f;

				lineMidLeftPath.UsesEvenOddFillRule = true;

				color404.SetFill ();
				lineMidLeftPath.Fill ();

				//// LineMidRight Drawing
				var lineMidRightPath = new UIBezierPath();
				// Point-reflection of the full-alpha spoke through (24,24).
				lineMidRightPath.MoveTo(new CGPoint(44.21f, 33.09f));
				lineMidRightPath.AddLineTo(new CGPoint(35.37f, 27.97f));
				lineMidRightPath.AddCurveToPoint(new CGPoint(32.58f, 28.72f), new CGPoint(34.39f, 27.4f), new CGPoint(33.15f, 27.74f));
				lineMidRightPath.AddCurveToPoint(new CGPoint(33.33f, 31.53f), new CGPoint(32.02f, 29.71f), new CGPoint(32.35f, 30.95f));
				lineMidRightPath.AddLineTo(new CGPoint(42.17f, 36.65f));
				lineMidRightPath.AddCurveToPoint(new CGPoint(44.96f, 35.89f), new CGPoint(43.15f, 37.21f), new CGPoint(44.38f, 36.88f));
				lineMidRightPath.AddCurveToPoint(new CGPoint(44.21f, 33.09f), new CGPoint(45.52f, 34.91f), new CGPoint(45.19f, 33.67f));
				lineMidRightPath.AddLineTo(new CGPoint(44.21f, 33.09f));
				lineMidRightPath.ClosePath();
				lineMidRightPath.MiterLimit = 4.0f;

				lineMidRightPath.UsesEvenOddFillRule = true;

				color407.SetFill ();
				lineMidRightPath.Fill ();

				//// Line Bottom Left
				var lineLeftPath = new UIBezierPath();
				// Mirror of the spoke filled with color403 across y = 24. It fills the last dim
				// slot.
				lineLeftPath.MoveTo(new CGPoint(3.79f, 14.91f));
				lineLeftPath.AddLineTo(new CGPoint(12.62f, 20.03f));
				lineLeftPath.AddCurveToPoint(new CGPoint(15.41f, 19.28f), new CGPoint(13.6f, 20.6f), new CGPoint(14.84f, 20.26f));
				lineLeftPath.AddCurveToPoint(new CGPoint(14.66f, 16.47f), new CGPoint(15.99f, 18.29f), new CGPoint(15.64f, 17.05f));
				lineLeftPath.AddLineTo(new CGPoint(5.83f, 11.35f));
				lineLeftPath.AddCurveToPoint(new CGPoint(3.04f, 12.11f), new CGPoint(4.85f, 10.79f), new CGPoint(3.61f, 11.12f));
				lineLeftPath.AddCurveToPoint(new CGPoint(3.79f, 14.91f), new CGPoint(2.48f, 13.09f), new CGPoint(2.81f, 14.33f));
				lineLeftPath.AddLineTo(new CGPoint(3.79f, 14.91f));
				lineLeftPath.ClosePath();
				lineLeftPath.MiterLimit = 4.0f;

				lineLeftPath.UsesEvenOddFillRule = true;

				color401.SetFill ();
				lineLeftPath.Fill ();

				// This undoes the outer translate and scale. Each nested SaveState above has its
				// own RestoreState, which keeps this pairing balanced.
				context.RestoreState ();
			}
		}

        /// <summary>
        /// Fills a 50-unit X centred on (25,25) as one twelve-vertex outline. The 3.97 offsets at
        /// each corner set the arm thickness. Unlike the spinner, color has no default and is used
        /// as given.
        /// </summary>
        public static void DrawIconClose(NSColor color, CGPoint origin, float scale = 1)
        {
            //set our origin point
            CGContext context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.TranslateCTM (origin.X, origin.Y);
            // Scale applies after the translate, so scale 0.32 draws a 16-unit X whose top-left
            // corner is at origin.
            context.ScaleCTM ((nfloat)scale, (nfloat)scale);

            //// close
            var closePath = new UIBezierPath();

            closePath.MoveTo(new CGPoint(50.0f, 3.97f));
            closePath.AddLineTo(new CGPoint(46.03f, 0.0f));
            closePath.AddLineTo(new CGPoint(25.0f, 21.03f));
            closePath.AddLineTo(new CGPoint(3.97f, 0.0f));
            closePath.AddLineTo(new CGPoint(0.0f, 3.97f));
            closePath.AddLineTo(new CGPoint(21.03f, 25.0f));
            closePath.AddLineTo(new CGPoint(0.0f, 46.03f));
            closePath.AddLineTo(new CGPoint(3.97f, 50.0f));
            closePath.AddLineTo(new CGPoint(25.0f, 28.97f));
            closePath.AddLineTo(new CGPoint(46.03f, 50.0f));
            closePath.AddLineTo(new CGPoint(50.0f, 46.03f));
            closePath.AddLineTo(new CGPoint(28.97f, 25.0f));
            closePath.AddLineTo(new CGPoint(50.0f, 3.97f));
            closePath.ClosePath();
            closePath.MiterLimit = 4.0f;
            
            // The X is filled and never stroked, so only the outline's interior is painted.
            color.SetFill();
            closePath.Fill();

            // Restores the state saved at the top, removing this method's translate and scale.
            context.RestoreState();
        }

		/// <summary>
		/// Fills three white bars, each spanning x −0.09 to 18 and 1.61 units tall. The bars start
		/// at y 0.49, 6.94 and 13.39, which puts them 6.45 apart within a 15-unit height. There is
		/// no scale or colour parameter.
		/// </summary>
		public static void DrawHamburgerMenu(CGPoint origin)
		{
			//// General Declarations
			CGContext context = UIGraphics.GetCurrentContext();
			//set our origin point
			context.SaveState();
			// Only a translate is applied here, so the menu icon is always drawn at its fixed
			// size.
			context.TranslateCTM(origin.X, origin.Y);

			//// Color Declarations
			NSColor whiteColor = UIColor.FromRGBA(1.000f, 1.000f, 1.000f, 1.000f);
			//// Bezier Drawing
			var bezierPath = new UIBezierPath();
			bezierPath.MoveTo(new CGPoint(-0.09f, 6.94f));
			bezierPath.AddLineTo(new CGPoint(18, 6.94f));
			bezierPath.AddLineTo(new CGPoint(18, 8.55f));
			bezierPath.AddLineTo(new CGPoint(-0.09f, 8.55f));
			bezierPath.AddLineTo(new CGPoint(-0.09f, 6.94f));
			bezierPath.ClosePath();
			// Each bar is a separate closed subpath in one path, so a single Fill paints all
			// three.
			bezierPath.MoveTo(new CGPoint(-0.09f, 0.49f));
			bezierPath.AddLineTo(new CGPoint(18, 0.49f));
			bezierPath.AddLineTo(new CGPoint(18, 2.1f));
			bezierPath.AddLineTo(new CGPoint(-0.09f, 2.1f));
			bezierPath.AddLineTo(new CGPoint(-0.09f, 0.49f));
			bezierPath.ClosePath();
			bezierPath.MoveTo(new CGPoint(-0.09f, 13.39f));
			bezierPath.AddLineTo(new CGPoint(18, 13.39f));
			bezierPath.AddLineTo(new CGPoint(18, 15));
			bezierPath.AddLineTo(new CGPoint(-0.09f, 15));
			bezierPath.AddLineTo(new CGPoint(-0.09f, 13.39f));
			bezierPath.ClosePath();
			bezierPath.MiterLimit = 4;
			whiteColor.SetFill();
			bezierPath.Fill();

			context.RestoreState();
		}

		/// <summary>
		/// Uses the same X outline as DrawIconClose but with no origin, no scale and no save or
		/// restore. It draws 50 units wide at whatever transform the context already has, so the
		/// caller must position and size it first.
		/// </summary>
		public static void DrawIconWindowClose()
		{
			////// close Drawing
			var closePath = new UIBezierPath();

			closePath.MoveTo(new CGPoint(50.0f, 3.97f));
			closePath.AddLineTo(new CGPoint(46.03f, 0.0f));
			closePath.AddLineTo(new CGPoint(25.0f, 21.03f));
			closePath.AddLineTo(new CGPoint(3.97f, 0.0f));
			closePath.AddLineTo(new CGPoint(0.0f, 3.97f));
			closePath.AddLineTo(new CGPoint(21.03f, 25.0f));
			closePath.AddLineTo(new CGPoint(0.0f, 46.03f));
			closePath.AddLineTo(new CGPoint(3.97f, 50.0f));
			closePath.AddLineTo(new CGPoint(25.0f, 28.97f));
			closePath.AddLineTo(new CGPoint(46.03f, 50.0f));
			closePath.AddLineTo(new CGPoint(50.0f, 46.03f));
			closePath.AddLineTo(new CGPoint(28.97f, 25.0f));
			closePath.AddLineTo(new CGPoint(50.0f, 3.97f));
			closePath.ClosePath();
			closePath.MiterLimit = 4.0f;

			closePath.UsesEvenOddFillRule = true;

			// Nothing saves or restores graphics state in this method, so the fill set here is
			// left in place after it returns.
			Colors.White.SetFill ();
			closePath.Fill ();
		}

		/// <summary>
		/// Fills an 8-by-2 white rectangle spanning x 1 to 9 and y 7 to 9 at the context's current
		/// origin. There is no transform and no state save.
		/// </summary>
		public static void DrawIconWindowMinimize()
		{
			////// fuckit Drawing
			var fuckitPath = UIBezierPath.FromRect (new CGRect (1.0f, 7 + 0.0f, 8, 2 + 0.0f));
			Colors.White.SetFill ();
			fuckitPath.Fill ();
		}

		#endregion

    }
}
