/*
 * Draws small vector icons straight into the current graphics context: a sync arrow ring, a
 * window-maximize glyph, four chevron arrows and a small red square. Each method builds a
 * UIBezierPath from fixed coordinates and fills or strokes it with a given or preset color.
 * Methods that move, scale or rotate the coordinate system wrap their drawing in SaveState and
 * RestoreState, so the caller's transform and fill color are unchanged afterwards. Methods that
 * don't change the transform draw at fixed coordinates and leave their colors set. A current
 * context must exist before any call.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;

namespace ElneTia.Mac.ViewElements
{
    public static partial class Icons
    {
        /// <summary>
        /// Fills the sync symbol, whose path spans x 4 to 46 and y 0 to 50, at origin. With scale
        /// 0.5 it covers about 21 by 25 units.
        /// </summary>
        public static void DrawIconWorkoutSync(NSColor color, CGPoint origin, float scale = 1.0f)
        {
            var sourceContext = UIGraphics.GetCurrentContext();
            sourceContext.SaveState();
            // Translating before scaling keeps origin in the caller's unscaled units while path
            // points are scaled. For example, origin (10,10) with scale 2 puts path point (25,0)
            // at (60,10).
            sourceContext.TranslateCTM(origin.X, origin.Y);
            sourceContext.ScaleCTM(scale, scale);

            // A single closed outline holds both the ring and the arrowhead, which reaches out to
            // (43.19,9.92).
            UIBezierPath sourcePath = new UIBezierPath();
            sourcePath.MoveTo(new CGPoint(40.11f, 20.35f));
            sourcePath.AddLineTo(new CGPoint(40.17f, 20.46f));
            sourcePath.AddCurveToPoint(new CGPoint(33.41f, 44.12f), new CGPoint(44.82f, 28.86f), new CGPoint(41.79f, 39.46f));
            sourcePath.AddCurveToPoint(new CGPoint(9.82f, 37.33f), new CGPoint(25.03f, 48.78f), new CGPoint(14.47f, 45.74f));
            sourcePath.AddCurveToPoint(new CGPoint(16.58f, 13.67f), new CGPoint(5.18f, 28.92f), new CGPoint(8.2f, 18.33f));
            sourcePath.AddCurveToPoint(new CGPoint(25f, 11.49f), new CGPoint(19.16f, 12.24f), new CGPoint(22.05f, 11.49f));
            sourcePath.AddLineTo(new CGPoint(25.7f, 11.49f));
            sourcePath.AddLineTo(new CGPoint(25.7f, 20.26f));
            sourcePath.AddLineTo(new CGPoint(34.44f, 15.09f));
            sourcePath.AddLineTo(new CGPoint(43.19f, 9.92f));
            sourcePath.AddLineTo(new CGPoint(34.43f, 5.03f));
            sourcePath.AddLineTo(new CGPoint(25.64f, 0f));
            sourcePath.AddLineTo(new CGPoint(25.64f, 7.87f));
            sourcePath.AddLineTo(new CGPoint(24.96f, 7.87f));
            sourcePath.AddLineTo(new CGPoint(25f, 7.87f));
            sourcePath.AddCurveToPoint(new CGPoint(4f, 28.93f), new CGPoint(13.4f, 7.87f), new CGPoint(4f, 17.3f));
            sourcePath.AddCurveToPoint(new CGPoint(25f, 50f), new CGPoint(4f, 40.57f), new CGPoint(13.4f, 50f));
            sourcePath.AddCurveToPoint(new CGPoint(46f, 28.93f), new CGPoint(36.6f, 50f), new CGPoint(46f, 40.57f));
            sourcePath.AddLineTo(new CGPoint(46f, 28.94f));
            sourcePath.AddCurveToPoint(new CGPoint(43.22f, 18.53f), new CGPoint(46f, 25.29f), new CGPoint(45.04f, 21.7f));
            sourcePath.AddLineTo(new CGPoint(40.11f, 20.35f));
            sourcePath.ClosePath();
            sourcePath.MiterLimit = 4;
            // With the even-odd rule, any region this outline encloses twice is left unfilled
            // rather than painted.
            sourcePath.UsesEvenOddFillRule = true;

            color.SetFill();
            sourcePath.Fill();

            // Undoes the translate, the scale and the fill color, so later drawing is not offset.
            sourceContext.RestoreState();
        }

        /// <summary>
        /// Draws at (0,0) in the current coordinates, with no transform or save. It leaves both the
        /// stroke and fill colors set to white.
        /// </summary>
        public static void DrawIconWindowMaximize()
        {
            UIBezierPath rectanglePath = UIBezierPath.FromRect(new CGRect(0, 0, 10, 10));
            Colors.White.SetStroke();

            // A 1-wide stroke is centred on the edge, so the outline actually covers -0.5 to 10.5.
            rectanglePath.LineWidth = 1;
            rectanglePath.Stroke();

            // A solid 3.33-high bar along the y = 0 edge, inside the outlined square.
            UIBezierPath rectangle2Path = UIBezierPath.FromRect(new CGRect(0, 0, 10, 3.33f));

            Colors.White.SetFill();
            rectangle2Path.Fill();
        }

        /// <summary>
        /// Unlike DrawIconArrowRight, this scales before translating, so origin is multiplied by
        /// scale. Origin (10,0) with scale 2 puts the rotation centre at (30,10).
        /// </summary>
        public static void DrawIconArrowLeft(CGPoint origin, NSColor color, float scale = 1.0f)
        {
            var sourceContext = UIGraphics.GetCurrentContext();
            sourceContext.SaveState();

            sourceContext.ScaleCTM(scale, scale);
            sourceContext.TranslateCTM(origin.X + 5, origin.Y + 5);
            // The half-turn spins the shape about origin + (5,5). The arrow then fills the same
            // box as DrawIconArrowRight: x from origin+2 to +8 and y from origin to +10.
            sourceContext.RotateCTM(-180 * (nfloat)Math.PI / 180);

            UIBezierPath combinedShapePath = new UIBezierPath();
            // Before rotation the tip is at (3,-0.02), pointing toward +x. The rotation turns it
            // the other way.
            combinedShapePath.MoveTo(new CGPoint(-3, 3.8f));
            combinedShapePath.AddLineTo(new CGPoint(0.67f, -0.02f));
            combinedShapePath.AddLineTo(new CGPoint(-3, -3.79f));
            combinedShapePath.AddLineTo(new CGPoint(-1.84f, -5));
            combinedShapePath.AddLineTo(new CGPoint(3, -0.02f));
            combinedShapePath.AddLineTo(new CGPoint(-1.83f, 5));
            combinedShapePath.AddLineTo(new CGPoint(-3, 3.8f));
            combinedShapePath.ClosePath();
            combinedShapePath.MiterLimit = 4;
            combinedShapePath.UsesEvenOddFillRule = true;

            color.SetFill();
            combinedShapePath.Fill();

            sourceContext.RestoreState();
        }

        /// <summary>
        /// The chevron fits a box from 0 to 8 by 0 to 10. Its tip at (8,4.98) points toward +x.
        /// </summary>
        public static void DrawIconArrowRight(CGPoint position, NSColor color, float scale = 1.0f)
        {
            var sourceContext = UIGraphics.GetCurrentContext();
            sourceContext.SaveState();

            sourceContext.TranslateCTM(position.X, position.Y);
            sourceContext.ScaleCTM(scale, scale);

            UIBezierPath combinedShapePath = new UIBezierPath();
            combinedShapePath.MoveTo(new CGPoint(2, 8.8f));
            combinedShapePath.AddLineTo(new CGPoint(5.67f, 4.98f));
            combinedShapePath.AddLineTo(new CGPoint(2, 1.21f));
            combinedShapePath.AddLineTo(new CGPoint(3.16f, 0));
            combinedShapePath.AddLineTo(new CGPoint(8, 4.98f));
            combinedShapePath.AddLineTo(new CGPoint(3.17f, 10));
            combinedShapePath.AddLineTo(new CGPoint(2, 8.8f));
            combinedShapePath.ClosePath();
            combinedShapePath.MiterLimit = 4;
            combinedShapePath.UsesEvenOddFillRule = false;

            color.SetFill();
            combinedShapePath.Fill();

            sourceContext.RestoreState();
        }

        /// <summary>
        /// Draws at the current origin in a 12 by 8 box, with no save or transform, and leaves the
        /// fill color set.
        /// </summary>
        public static void DrawIconArrowDown(NSColor color = null)
        {
            UIBezierPath combinedShapePath = new UIBezierPath();
            combinedShapePath.MoveTo(new CGPoint(1.44f, 0));
            combinedShapePath.AddLineTo(new CGPoint(6.02f, 4.9f));
            combinedShapePath.AddLineTo(new CGPoint(10.55f, 0));
            combinedShapePath.AddLineTo(new CGPoint(12, 1.55f));
            combinedShapePath.AddLineTo(new CGPoint(6.03f, 8));
            combinedShapePath.AddLineTo(new CGPoint(0, 1.56f));
            combinedShapePath.AddLineTo(new CGPoint(1.44f, 0));
            combinedShapePath.AddLineTo(new CGPoint(1.44f, 0));
            combinedShapePath.ClosePath();
            combinedShapePath.UsesEvenOddFillRule = true;

            // A null color falls back to white; DrawIconArrowUp does the same.
            color = color ?? Colors.White;
            color.SetFill();

            combinedShapePath.Fill();
        }

        /// <summary>
        /// Uses the down arrow's outline shifted by (-6,-4) so it is centred on zero. Rotating
        /// about (6,4), the centre of the 12 by 8 box, flips it within the same box. Its tip, at
        /// (0.03,4), lands at (5.97,0).
        /// </summary>
        public static void DrawIconArrowUp(NSColor color = null)
        {
            var sourceContext = UIGraphics.GetCurrentContext();
            sourceContext.SaveState();

            sourceContext.TranslateCTM(6, 4);
            sourceContext.RotateCTM(-180 * (nfloat)Math.PI / 180);

            UIBezierPath combinedShapePath = new UIBezierPath();
            combinedShapePath.MoveTo(new CGPoint(-4.56f, -4));
            combinedShapePath.AddLineTo(new CGPoint(0.02f, 0.9f));
            combinedShapePath.AddLineTo(new CGPoint(4.55f, -4));
            combinedShapePath.AddLineTo(new CGPoint(6, -2.45f));
            combinedShapePath.AddLineTo(new CGPoint(0.03f, 4));
            combinedShapePath.AddLineTo(new CGPoint(-6, -2.44f));
            combinedShapePath.AddLineTo(new CGPoint(-4.56f, -4));
            combinedShapePath.AddLineTo(new CGPoint(-4.56f, -4));
            combinedShapePath.ClosePath();
            combinedShapePath.UsesEvenOddFillRule = true;

            color = color ?? Colors.White;
            color.SetFill();

            combinedShapePath.Fill();

            sourceContext.RestoreState();
        }

        /// <summary>
        /// Fills a 4 by 4 square from (1,1) to (5,5) in the current coordinates. There is no save
        /// or transform, and the brand-red fill color stays set afterwards.
        /// </summary>
        public static void DrawIconRedBullet()
        {
            UIBezierPath oval2Path = UIBezierPath.FromRect(new CGRect(1, 1, 4, 4));
            Colors.BrandRed.SetFill();
            oval2Path.Fill();
        }
    }
}
