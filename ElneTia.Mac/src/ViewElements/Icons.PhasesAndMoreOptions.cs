/*
 * Draws three vector icons into whatever graphics context is current: two phase badges that share
 * a rotated square outline around a filled figure, and a row of three dots. Each method fetches
 * the current context, saves its state, sets a scale, builds paths in fixed icon coordinates, then
 * strokes or fills them. Each method restores the state before returning, so the caller's
 * transform and colors are left as they were. The methods take no context argument and do not
 * check the one they fetch, so a drawing context must already be current when they are called.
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
        /// Draws in a roughly 100-unit square multiplied by scale, so scale 0.5 yields an icon
        /// about 50 units across. The square outline uses strokeColor and the inner figure uses
        /// fillColor; either one falls back to a default color when null.
        /// </summary>
        public static void DrawPhaseTwoIcon(float scale = 1.0f, NSColor strokeColor = null, NSColor fillColor = null)
        {
            //// Get the current context
            var currentContext = UIGraphics.GetCurrentContext();


            //// Color Declarations
            strokeColor ??= Colors.GreyLight;
            fillColor ??= Colors.White;

            // This outer save pairs with the restore at the end of the method, which removes the
            // scale and the stroke and fill colors set below.
            currentContext.SaveState();
            currentContext.ScaleCTM((nfloat)scale, (nfloat)scale);

                // This inner save lets the translate and rotate below be undone before the filled
                // figure is drawn. Without it, the figure would also be turned 45 degrees.
                currentContext.SaveState();
                // Translation comes after scaling, so 50.3 is in icon units and moves with scale.
                // The square is then rotated about this point.
                currentContext.TranslateCTM((nfloat)50.3, (nfloat)50.3);
                currentContext.RotateCTM(angle: (nfloat)(-45) * (nfloat)NMath.PI / (nfloat)180);

                    ////// Bezier Drawing
                    var bezierPath = UIBezierPath.FromRect(new CGRect(-34.15, -34.15, 68.3, 68.3));
                    // The square has a side of 68.3 and is centred on the rotated origin, so it
                    // appears as a diamond. Its corners reach 34.15 × √2 ≈ 48.3 from (50.3, 50.3),
                    // spanning about 2.0 to 98.6. The 1.98 line width adds about 1.0 on each side,
                    // so the stroke stays within roughly 1.0 to 99.6.
                    strokeColor.SetStroke();
                    bezierPath.LineWidth = (nfloat)1.98;
                    bezierPath.Stroke();
                // From here on, only the scale remains, so the figure's coordinates are plain icon
                // units.
                currentContext.RestoreState();

                ////// Bezier 2 Drawing
                var bezier2Path = new UIBezierPath();
                // This subpath is the inner oval. It winds opposite to the outer oval that starts
                // at the next MoveTo, so the default nonzero fill leaves a hole between them and
                // the result is a ring.
                bezier2Path.MoveTo(new CGPoint(36.42, 38.65));
                bezier2Path.AddCurveToPoint(new CGPoint(39.53, 34.83), new CGPoint(36.42, 35.88), new CGPoint(37.62, 34.83));
                bezier2Path.AddCurveToPoint(new CGPoint(42.65, 38.65), new CGPoint(41.45, 34.83), new CGPoint(42.65, 35.88));
                bezier2Path.AddLineTo(new CGPoint(42.65, 59.55));
                bezier2Path.AddCurveToPoint(new CGPoint(39.53, 63.37), new CGPoint(42.65, 62.32), new CGPoint(41.45, 63.37));
                bezier2Path.AddCurveToPoint(new CGPoint(36.42, 59.55), new CGPoint(37.62, 63.37), new CGPoint(36.42, 62.32));
                bezier2Path.AddLineTo(new CGPoint(36.42, 38.65));
                bezier2Path.ClosePath();
                bezier2Path.MoveTo(new CGPoint(30.41, 59.17));
                bezier2Path.AddCurveToPoint(new CGPoint(39.53, 68.9), new CGPoint(30.41, 65.36), new CGPoint(33.63, 68.9));
                bezier2Path.AddCurveToPoint(new CGPoint(48.66, 59.17), new CGPoint(45.44, 68.9), new CGPoint(48.66, 65.36));
                bezier2Path.AddLineTo(new CGPoint(48.66, 39.03));
                bezier2Path.AddCurveToPoint(new CGPoint(39.53, 29.3), new CGPoint(48.66, 32.84), new CGPoint(45.44, 29.3));
                bezier2Path.AddCurveToPoint(new CGPoint(30.41, 39.03), new CGPoint(33.63, 29.3), new CGPoint(30.41, 32.84));
                bezier2Path.AddLineTo(new CGPoint(30.41, 59.17));
                bezier2Path.ClosePath();
                // This third closed subpath is the right-hand shape. It spans x 52.54 to 70.46 and
                // y 29.3 to 68.46, matching the ring's height.
                bezier2Path.MoveTo(new CGPoint(64.45, 39.25));
                bezier2Path.AddCurveToPoint(new CGPoint(52.54, 63.7), new CGPoint(64.45, 50.43), new CGPoint(52.54, 52.31));
                bezier2Path.AddLineTo(new CGPoint(52.54, 68.46));
                bezier2Path.AddLineTo(new CGPoint(69.92, 68.46));
                bezier2Path.AddLineTo(new CGPoint(69.92, 62.93));
                bezier2Path.AddLineTo(new CGPoint(58.55, 62.93));
                bezier2Path.AddCurveToPoint(new CGPoint(58.5, 62.1), new CGPoint(58.5, 62.65), new CGPoint(58.5, 62.38));
                bezier2Path.AddCurveToPoint(new CGPoint(70.46, 39.03), new CGPoint(58.5, 55.74), new CGPoint(70.46, 51.2));
                bezier2Path.AddCurveToPoint(new CGPoint(61.5, 29.3), new CGPoint(70.46, 32.84), new CGPoint(67.4, 29.3));
                bezier2Path.AddCurveToPoint(new CGPoint(52.54, 39.03), new CGPoint(55.6, 29.3), new CGPoint(52.54, 32.84));
                bezier2Path.AddLineTo(new CGPoint(52.54, 42.79));
                bezier2Path.AddLineTo(new CGPoint(58.22, 42.79));
                bezier2Path.AddLineTo(new CGPoint(58.22, 38.65));
                bezier2Path.AddCurveToPoint(new CGPoint(61.34, 34.83), new CGPoint(58.22, 35.88), new CGPoint(59.42, 34.83));
                bezier2Path.AddCurveToPoint(new CGPoint(64.45, 39.25), new CGPoint(63.25, 34.83), new CGPoint(64.45, 35.77));
                bezier2Path.AddLineTo(new CGPoint(64.45, 39.25));
                bezier2Path.ClosePath();
                bezier2Path.MiterLimit = 4;

                // Only this path is filled. The diamond above was only stroked, so its interior
                // keeps whatever was drawn beneath it.
                fillColor.SetFill();
                bezier2Path.Fill();
            // Undoes the scale and the colors set since the outer save.
            currentContext.RestoreState();
        }

        /// <summary>
        /// Uses the same frame, defaults, diamond outline and ring as DrawPhaseTwoIcon. Only the
        /// right-hand filled shape differs, and the ring is slightly wider: x 30.41 to 49.06 here
        /// against 30.41 to 48.66 there.
        /// </summary>
        public static void DrawPhaseThreeIcon(float scale = 1.0f, NSColor strokeColor = null, NSColor fillColor = null)
        {
            //// Get the current context
            var currentContext = UIGraphics.GetCurrentContext();


            //// Color Declarations
            strokeColor ??= Colors.GreyLight;
            fillColor ??= Colors.White;

            currentContext.SaveState();
            currentContext.ScaleCTM((nfloat)scale, (nfloat)scale);

                // As in DrawPhaseTwoIcon, the inner save and restore confine the translate and
                // rotate to the diamond outline.
                currentContext.SaveState();
                currentContext.TranslateCTM((nfloat)50.3, (nfloat)50.3);
                currentContext.RotateCTM(angle: (nfloat)(-45) * (nfloat)NMath.PI / (nfloat)180);

                    ////// Bezier Drawing
                    var bezierPath = UIBezierPath.FromRect(new CGRect(-34.15, -34.15, 68.3, 68.3));
                    strokeColor.SetStroke();
                    bezierPath.LineWidth = 1.98f;
                    bezierPath.Stroke();
                currentContext.RestoreState();


            //// Bezier 2 Drawing
            var bezier2Path = new UIBezierPath();
            // The inner oval winds opposite to the outer one that follows, so the nonzero fill
            // leaves a hole and draws a ring.
            bezier2Path.MoveTo(new CGPoint(36.55, 38.65));
            bezier2Path.AddCurveToPoint(new CGPoint(39.73, 34.83), new CGPoint(36.55, 35.88), new CGPoint(37.78, 34.83));
            bezier2Path.AddCurveToPoint(new CGPoint(42.92, 38.65), new CGPoint(41.69, 34.83), new CGPoint(42.92, 35.88));
            bezier2Path.AddLineTo(new CGPoint(42.92, 59.55));
            bezier2Path.AddCurveToPoint(new CGPoint(39.73, 63.37), new CGPoint(42.92, 62.32), new CGPoint(41.69, 63.37));
            bezier2Path.AddCurveToPoint(new CGPoint(36.55, 59.55), new CGPoint(37.78, 63.37), new CGPoint(36.55, 62.32));
            bezier2Path.AddLineTo(new CGPoint(36.55, 38.65));
            bezier2Path.ClosePath();
            bezier2Path.MoveTo(new CGPoint(30.41, 59.17));
            bezier2Path.AddCurveToPoint(new CGPoint(39.73, 68.9), new CGPoint(30.41, 65.36), new CGPoint(33.7, 68.9));
            bezier2Path.AddCurveToPoint(new CGPoint(49.06, 59.17), new CGPoint(45.76, 68.9), new CGPoint(49.06, 65.36));
            bezier2Path.AddLineTo(new CGPoint(49.06, 39.03));
            bezier2Path.AddCurveToPoint(new CGPoint(39.73, 29.3), new CGPoint(49.06, 32.84), new CGPoint(45.76, 29.3));
            bezier2Path.AddCurveToPoint(new CGPoint(30.41, 39.03), new CGPoint(33.7, 29.3), new CGPoint(30.41, 32.84));
            bezier2Path.AddLineTo(new CGPoint(30.41, 59.17));
            bezier2Path.ClosePath();
            // This subpath draws the right-hand shape as one closed outline. It runs from x 52.69
            // to 71 and from y 29.3 to 68.9.
            bezier2Path.MoveTo(new CGPoint(64.86, 41.41));
            bezier2Path.AddCurveToPoint(new CGPoint(61.17, 45.51), new CGPoint(64.86, 44.51), new CGPoint(63.46, 45.51));
            bezier2Path.AddLineTo(new CGPoint(58.77, 45.51));
            bezier2Path.AddLineTo(new CGPoint(58.77, 51.04));
            bezier2Path.AddLineTo(new CGPoint(60.84, 51.04));
            bezier2Path.AddCurveToPoint(new CGPoint(64.86, 55.96), new CGPoint(63.63, 51.04), new CGPoint(64.86, 52.36));
            bezier2Path.AddLineTo(new CGPoint(64.86, 59));
            bezier2Path.AddCurveToPoint(new CGPoint(61.68, 63.37), new CGPoint(64.86, 62.43), new CGPoint(63.63, 63.37));
            bezier2Path.AddCurveToPoint(new CGPoint(58.49, 59.55), new CGPoint(59.72, 63.37), new CGPoint(58.49, 62.32));
            bezier2Path.AddLineTo(new CGPoint(58.49, 55.96));
            bezier2Path.AddLineTo(new CGPoint(52.69, 55.96));
            bezier2Path.AddLineTo(new CGPoint(52.69, 59.17));
            bezier2Path.AddCurveToPoint(new CGPoint(61.84, 68.9), new CGPoint(52.69, 65.36), new CGPoint(55.81, 68.9));
            bezier2Path.AddCurveToPoint(new CGPoint(71, 59.17), new CGPoint(67.88, 68.9), new CGPoint(71, 65.36));
            bezier2Path.AddLineTo(new CGPoint(71, 56.13));
            // These two curves meet at x 66.7, pinching the outline inward partway down the right
            // side.
            bezier2Path.AddCurveToPoint(new CGPoint(66.7, 47.99), new CGPoint(71, 52.2), new CGPoint(69.77, 49.32));
            bezier2Path.AddCurveToPoint(new CGPoint(71, 40.03), new CGPoint(69.66, 46.78), new CGPoint(71, 44.18));
            bezier2Path.AddLineTo(new CGPoint(71, 39.03));
            bezier2Path.AddCurveToPoint(new CGPoint(61.84, 29.3), new CGPoint(71, 32.84), new CGPoint(67.88, 29.3));
            bezier2Path.AddCurveToPoint(new CGPoint(52.69, 39.03), new CGPoint(55.81, 29.3), new CGPoint(52.69, 32.84));
            bezier2Path.AddLineTo(new CGPoint(52.69, 41.14));
            bezier2Path.AddLineTo(new CGPoint(58.49, 41.14));
            bezier2Path.AddLineTo(new CGPoint(58.49, 38.65));
            bezier2Path.AddCurveToPoint(new CGPoint(61.68, 34.83), new CGPoint(58.49, 35.88), new CGPoint(59.72, 34.83));
            bezier2Path.AddCurveToPoint(new CGPoint(64.86, 39.25), new CGPoint(63.63, 34.83), new CGPoint(64.86, 35.77));
            bezier2Path.AddLineTo(new CGPoint(64.86, 41.41));
            bezier2Path.ClosePath();
            bezier2Path.MiterLimit = 4;

            // Fills all three subpaths in one call with the caller's fill color.
            fillColor.SetFill();
            bezier2Path.Fill();
            currentContext.RestoreState();
        }

        /// <summary>
        /// Unlike the phase icons, no default color is applied here, and origin places the glyph.
        /// Before scaling, the glyph spans 31.25 by 8 units; at scale 2 it covers 62.5 by 16 units,
        /// starting at origin.
        /// </summary>
        public static void DrawMoreOptions(NSColor color, CGPoint origin, float scale = 1.0f)
        {
            //// Get the current context
            var currentContext = UIGraphics.GetCurrentContext();


            currentContext.SaveState();
            // Translating before scaling keeps origin in the caller's units, so a scale change
            // grows the dots away from origin instead of moving them.
            currentContext.TranslateCTM(origin.X, origin.Y);
            currentContext.ScaleCTM((float)scale, (float)scale);


            //// Bezier 6 Drawing
            var bezier6Path = new UIBezierPath();
            // Each dot is a closed curve 7.84 wide and 8 tall. The left edges sit at x 0, 11.7 and
            // 23.41, leaving gaps of about 3.86 between dots.
            bezier6Path.MoveTo(new CGPoint(7.84, 4));
            bezier6Path.AddCurveToPoint(new CGPoint(3.92, 8), new CGPoint(7.84, 6.21), new CGPoint(6.09, 8));
            bezier6Path.AddCurveToPoint(new CGPoint(0, 4), new CGPoint(1.76, 8), new CGPoint(0, 6.21));
            bezier6Path.AddCurveToPoint(new CGPoint(3.92, 0), new CGPoint(0, 1.79), new CGPoint(1.76, 0));
            bezier6Path.AddCurveToPoint(new CGPoint(7.84, 4), new CGPoint(6.09, 0), new CGPoint(7.84, 1.79));
            bezier6Path.ClosePath();
            bezier6Path.MoveTo(new CGPoint(15.63, 0));
            bezier6Path.AddCurveToPoint(new CGPoint(11.7, 4), new CGPoint(13.46, 0), new CGPoint(11.7, 1.79));
            bezier6Path.AddCurveToPoint(new CGPoint(15.63, 8), new CGPoint(11.7, 6.21), new CGPoint(13.46, 8));
            bezier6Path.AddCurveToPoint(new CGPoint(19.55, 4), new CGPoint(17.79, 8), new CGPoint(19.55, 6.21));
            bezier6Path.AddCurveToPoint(new CGPoint(15.63, 0), new CGPoint(19.55, 1.79), new CGPoint(17.79, 0));
            bezier6Path.ClosePath();
            bezier6Path.MoveTo(new CGPoint(27.33, 0));
            bezier6Path.AddCurveToPoint(new CGPoint(23.41, 4), new CGPoint(25.16, 0), new CGPoint(23.41, 1.79));
            bezier6Path.AddCurveToPoint(new CGPoint(27.33, 8), new CGPoint(23.41, 6.21), new CGPoint(25.16, 8));
            bezier6Path.AddCurveToPoint(new CGPoint(31.25, 4), new CGPoint(29.5, 8), new CGPoint(31.25, 6.21));
            bezier6Path.AddCurveToPoint(new CGPoint(27.33, 0), new CGPoint(31.25, 1.79), new CGPoint(29.5, 0));
            bezier6Path.ClosePath();
            bezier6Path.MiterLimit = 4;

            // The even-odd rule decides which areas are inside the path. Because the three dots do
            // not overlap, each one is filled solid.
            bezier6Path.UsesEvenOddFillRule = true;
            color.SetFill();
            bezier6Path.Fill();

            // Removes the translation, scale and fill color, so later drawing by the caller is
            // unaffected.
            currentContext.RestoreState();
        }
    }
}
