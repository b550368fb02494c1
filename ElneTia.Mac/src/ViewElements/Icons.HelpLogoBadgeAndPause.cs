/*
 * Draws three vector icons into the current graphics context: a round help badge with a
 * question-mark glyph, a slanted logo badge, and a pause icon. Each method takes the context from
 * UIGraphics.GetCurrentContext(), saves its state and scales the coordinate system by the caller's
 * factor. It then builds paths in fixed design coordinates, fills them in a set order and restores
 * the state. The scale therefore does not carry over to later drawing, and a context must already
 * be current when a method is called. Output size grows linearly with the factor: the help badge
 * is 11 units across, so scaleSize 2 gives a 22-point circle.
 */
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;


namespace ElneTia.Mac.ViewElements
{
    public static partial class Icons
    {
        /// <summary>
        /// Draws an 11 by 11 unit circle in the background color with the glyph in the foreground
        /// color on top. The top-left of the circle sits at the origin of the scaled coordinate
        /// system.
        /// </summary>
        public static void DrawHelpIcon(float scaleSize, NSColor foregroundColor, NSColor backgroundColor = null)
        {
            // A null background falls back to Colors.Grey. An NSColor cannot be a compile-time
            // constant, so the fallback is applied here rather than as the parameter default.
            backgroundColor = backgroundColor ?? Colors.Grey;
            CGContext context = UIGraphics.GetCurrentContext();
            // Saved before scaling so that RestoreState at the end undoes the ScaleCTM call and
            // leaves the caller's transform unchanged.
            context.SaveState();
            context.ScaleCTM(scaleSize, scaleSize);
            // Circle of radius 5.5 centred at (5.5, 5.5), built from four cubic curves. Control
            // points sit 3.04 units from the centre along each axis, which is 3.04 / 5.5 ≈ 0.553
            // of the radius, the usual factor for approximating a quarter circle with one Bézier
            // curve.
            var badgePath = new UIBezierPath();
            badgePath.MoveTo(new CGPoint(5.5f, 11));
            badgePath.AddCurveToPoint(new CGPoint(11, 5.5f), new CGPoint(8.54f, 11), new CGPoint(11, 8.54f));
            badgePath.AddCurveToPoint(new CGPoint(5.5f, 0), new CGPoint(11, 2.46f), new CGPoint(8.54f, 0));
            badgePath.AddCurveToPoint(new CGPoint(0, 5.5f), new CGPoint(2.46f, 0), new CGPoint(0, 2.46f));
            badgePath.AddCurveToPoint(new CGPoint(5.5f, 11), new CGPoint(0, 8.54f), new CGPoint(2.46f, 11));
            badgePath.ClosePath();

            // The badge is filled before the glyph path is built and filled, so the glyph paints
            // over it; reversing the two fills would hide the glyph.
            backgroundColor.SetFill();
            badgePath.Fill();

            // Two subpaths share one fill: a small rectangle spanning x 4.68–6.15 and y 7.56–9,
            // and a curved outline spanning y 2.15–7. The rectangle lies at larger y than the
            // curve, so which one appears on top depends on whether the context's y axis points up
            // or down.
            var bezierPath = new UIBezierPath();
            bezierPath.MoveTo(new CGPoint(4.68f, 7.56f));
            bezierPath.AddLineTo(new CGPoint(4.68f, 9));
            bezierPath.AddLineTo(new CGPoint(6.15f, 9));
            bezierPath.AddLineTo(new CGPoint(6.15f, 7.56f));
            bezierPath.AddLineTo(new CGPoint(4.68f, 7.56f));
            bezierPath.ClosePath();
            bezierPath.MoveTo(new CGPoint(3.17f, 4.47f));
            bezierPath.AddLineTo(new CGPoint(4.55f, 4.47f));
            bezierPath.AddCurveToPoint(new CGPoint(4.61f, 3.99f), new CGPoint(4.55f, 4.3f), new CGPoint(4.57f, 4.14f));
            bezierPath.AddCurveToPoint(new CGPoint(4.78f, 3.61f), new CGPoint(4.64f, 3.85f), new CGPoint(4.70f, 3.72f));
            bezierPath.AddCurveToPoint(new CGPoint(5.08f, 3.35f), new CGPoint(4.86f, 3.5f), new CGPoint(4.96f, 3.41f));
            bezierPath.AddCurveToPoint(new CGPoint(5.52f, 3.25f), new CGPoint(5.20f, 3.28f), new CGPoint(5.35f, 3.25f));
            bezierPath.AddCurveToPoint(new CGPoint(6.10f, 3.45f), new CGPoint(5.77f, 3.25f), new CGPoint(5.96f, 3.32f));
            bezierPath.AddCurveToPoint(new CGPoint(6.31f, 4.09f), new CGPoint(6.24f, 3.59f), new CGPoint(6.31f, 3.80f));
            bezierPath.AddCurveToPoint(new CGPoint(6.22f, 4.51f), new CGPoint(6.32f, 4.26f), new CGPoint(6.29f, 4.40f));
            bezierPath.AddCurveToPoint(new CGPoint(5.97f, 4.82f), new CGPoint(6.16f, 4.63f), new CGPoint(6.07f, 4.73f));
            bezierPath.AddCurveToPoint(new CGPoint(5.62f, 5.10f), new CGPoint(5.86f, 4.92f), new CGPoint(5.74f, 5.01f));
            bezierPath.AddCurveToPoint(new CGPoint(5.26f, 5.44f), new CGPoint(5.49f, 5.20f), new CGPoint(5.38f, 5.31f));
            bezierPath.AddCurveToPoint(new CGPoint(4.97f, 5.90f), new CGPoint(5.15f, 5.56f), new CGPoint(5.05f, 5.72f));
            bezierPath.AddCurveToPoint(new CGPoint(4.81f, 6.57f), new CGPoint(4.88f, 6.08f), new CGPoint(4.83f, 6.31f));
            bezierPath.AddLineTo(new CGPoint(4.81f, 7));
            bezierPath.AddLineTo(new CGPoint(6.08f, 7));
            bezierPath.AddLineTo(new CGPoint(6.08f, 6.64f));
            bezierPath.AddCurveToPoint(new CGPoint(6.26f, 6.17f), new CGPoint(6.10f, 6.45f), new CGPoint(6.16f, 6.30f));
            bezierPath.AddCurveToPoint(new CGPoint(6.59f, 5.84f), new CGPoint(6.36f, 6.05f), new CGPoint(6.47f, 5.94f));
            bezierPath.AddCurveToPoint(new CGPoint(6.99f, 5.55f), new CGPoint(6.72f, 5.74f), new CGPoint(6.85f, 5.64f));
            bezierPath.AddCurveToPoint(new CGPoint(7.38f, 5.20f), new CGPoint(7.13f, 5.45f), new CGPoint(7.26f, 5.33f));
            bezierPath.AddCurveToPoint(new CGPoint(7.67f, 4.70f), new CGPoint(7.49f, 5.06f), new CGPoint(7.59f, 4.89f));
            bezierPath.AddCurveToPoint(new CGPoint(7.78f, 3.96f), new CGPoint(7.74f, 4.51f), new CGPoint(7.78f, 4.26f));
            bezierPath.AddCurveToPoint(new CGPoint(7.67f, 3.37f), new CGPoint(7.78f, 3.78f), new CGPoint(7.74f, 3.58f));
            bezierPath.AddCurveToPoint(new CGPoint(7.28f, 2.79f), new CGPoint(7.59f, 3.17f), new CGPoint(7.46f, 2.97f));
            bezierPath.AddCurveToPoint(new CGPoint(6.56f, 2.33f), new CGPoint(7.10f, 2.61f), new CGPoint(6.86f, 2.46f));
            bezierPath.AddCurveToPoint(new CGPoint(5.45f, 2.15f), new CGPoint(6.26f, 2.21f), new CGPoint(5.89f, 2.15f));
            bezierPath.AddCurveToPoint(new CGPoint(4.52f, 2.33f), new CGPoint(5.11f, 2.15f), new CGPoint(4.80f, 2.21f));
            bezierPath.AddCurveToPoint(new CGPoint(3.81f, 2.81f), new CGPoint(4.24f, 2.44f), new CGPoint(4.00f, 2.60f));
            bezierPath.AddCurveToPoint(new CGPoint(3.35f, 3.54f), new CGPoint(3.61f, 3.01f), new CGPoint(3.46f, 3.26f));
            bezierPath.AddCurveToPoint(new CGPoint(3.17f, 4.47f), new CGPoint(3.24f, 3.82f), new CGPoint(3.18f, 4.13f));
            bezierPath.ClosePath();
            // With the even-odd rule, an area is filled when a ray from it crosses the path's
            // outline an odd number of times.
            bezierPath.UsesEvenOddFillRule = true;
            foregroundColor.SetFill();
            bezierPath.Fill();
            context.RestoreState();
        }

        /// <summary>
        /// Draws a white slanted quadrilateral overlaid with red shapes. At scale 1 it spans x −0.4
        /// to 185.42 and y −0.1 to 147.7, about 185.8 by 147.8 units. A scale of 0.5 therefore
        /// gives roughly 92.9 by 73.9 points.
        /// </summary>
        public static void DrawElneTiaLogoBadge(float scale)
        {
            CGContext context = UIGraphics.GetCurrentContext();
            context.SaveState();
            context.ScaleCTM(scale, scale);
            var badge = new UIBezierPath();
            // Bottom edge runs from x −0.4 to 158.4 at y 147.7, top edge from x 26.62 to 185.42 at
            // y −0.1. Both ends shift by the same 27.02 units, so the two sides are parallel.
            badge.MoveTo(new CGPoint(158.4f, 147.7f));
            badge.AddLineTo(new CGPoint(-0.4f, 147.7f));
            badge.AddLineTo(new CGPoint(26.62f, -0.1f));
            badge.AddLineTo(new CGPoint(185.42f, -0.1f));
            badge.AddLineTo(new CGPoint(158.4f, 147.7f));
            badge.ClosePath();
            badge.MiterLimit = 4;
            // White goes down first as the base; the red paths below are filled over it, and any
            // area they leave uncovered shows white.
            Colors.White.SetFill();
            badge.Fill();
            // One path with three subpaths filled together. UsesEvenOddFillRule is never set on
            // it, so overlaps between the subpaths are resolved by the path's default rule.
            // Reversing the drawing direction of any subpath can therefore change which regions
            // end up red.
            var p1 = new UIBezierPath();
            p1.MoveTo(new CGPoint(44.94f, 71.76f));
            p1.AddCurveToPoint(new CGPoint(67.25f, 78.63f), new CGPoint(53.21f, 71.76f), new CGPoint(60.87f, 74.33f));
            p1.AddCurveToPoint(new CGPoint(74.08f, 68.14f), new CGPoint(70.29f, 75.76f), new CGPoint(72.79f, 72.29f));
            p1.AddCurveToPoint(new CGPoint(102.39f, 25.56f), new CGPoint(77.27f, 57.95f), new CGPoint(68.01f, 26.02f));
            p1.AddCurveToPoint(new CGPoint(141.02f, 39.45f), new CGPoint(119.62f, 25.34f), new CGPoint(141.63f, 39.53f));
            p1.AddCurveToPoint(new CGPoint(92.75f, 48.06f), new CGPoint(110.13f, 34.70f), new CGPoint(100.34f, 33.42f));
            p1.AddCurveToPoint(new CGPoint(78.79f, 80.67f), new CGPoint(85.85f, 61.34f), new CGPoint(87.67f, 72.37f));
            p1.AddCurveToPoint(new CGPoint(47.44f, 91.31f), new CGPoint(71.20f, 87.76f), new CGPoint(53.06f, 92.44f));
            p1.AddCurveToPoint(new CGPoint(62.32f, 82.56f), new CGPoint(44.86f, 90.78f), new CGPoint(53.89f, 88.37f));
            p1.AddCurveToPoint(new CGPoint(44.86f, 77.73f), new CGPoint(57.23f, 79.46f), new CGPoint(51.24f, 77.73f));
            p1.AddCurveToPoint(new CGPoint(11.16f, 111.24f), new CGPoint(26.26f, 77.73f), new CGPoint(11.16f, 92.75f));
            p1.AddCurveToPoint(new CGPoint(44.86f, 144.76f), new CGPoint(11.16f, 129.73f), new CGPoint(26.26f, 144.76f));
            p1.AddCurveToPoint(new CGPoint(78.48f, 113.66f), new CGPoint(62.62f, 144.76f), new CGPoint(77.19f, 131.02f));
            p1.AddCurveToPoint(new CGPoint(84.10f, 117.05f), new CGPoint(80.46f, 114.79f), new CGPoint(82.28f, 115.92f));
            p1.AddCurveToPoint(new CGPoint(60.04f, 147.7f), new CGPoint(82.05f, 130.94f), new CGPoint(72.64f, 142.49f));
            // Straight run along the badge's bottom edge at y 147.7, from x 60.04 to 131.46.
            p1.AddLineTo(new CGPoint(131.46f, 147.7f));
            p1.AddCurveToPoint(new CGPoint(55.11f, 98.48f), new CGPoint(125.77f, 137.96f), new CGPoint(104.29f, 107.16f));
            p1.AddCurveToPoint(new CGPoint(159.92f, 139.85f), new CGPoint(61.18f, 95.54f), new CGPoint(113.85f, 96.97f));
            // These segments follow the badge's right slanted edge up to the top-right corner,
            // cross the whole top edge and come down the left edge to (9.57, 93.43). The red
            // corners at x 185.50 and 26.64 reach 0.08 and 0.02 units past the white corners.
            p1.AddLineTo(new CGPoint(185.50f, -0.1f));
            p1.AddLineTo(new CGPoint(26.64f, -0.1f));
            p1.AddLineTo(new CGPoint(9.57f, 93.43f));
            p1.AddCurveToPoint(new CGPoint(44.94f, 71.76f), new CGPoint(16.09f, 80.59f), new CGPoint(29.45f, 71.76f));
            p1.ClosePath();
            // Second subpath: a closed curved shape in the right half, starting and ending at
            // (155.67, 125.36).
            p1.MoveTo(new CGPoint(155.67f, 125.36f));
            p1.AddCurveToPoint(new CGPoint(101.18f, 93.8f), new CGPoint(131.61f, 106.71f), new CGPoint(114.16f, 101.50f));
            p1.AddCurveToPoint(new CGPoint(100.27f, 53.04f), new CGPoint(85.92f, 84.75f), new CGPoint(95.64f, 62.55f));
            p1.AddCurveToPoint(new CGPoint(138.22f, 45.95f), new CGPoint(104.14f, 45.19f), new CGPoint(112.56f, 40.51f));
            p1.AddCurveToPoint(new CGPoint(123.79f, 57.19f), new CGPoint(138.29f, 45.95f), new CGPoint(131.08f, 49.72f));
            p1.AddCurveToPoint(new CGPoint(110.74f, 83.16f), new CGPoint(115.52f, 65.65f), new CGPoint(107.86f, 76.89f));
            p1.AddCurveToPoint(new CGPoint(143.98f, 105.65f), new CGPoint(113.70f, 89.65f), new CGPoint(131.23f, 97.2f));
            p1.AddCurveToPoint(new CGPoint(155.67f, 125.36f), new CGPoint(150.59f, 109.96f), new CGPoint(155.67f, 125.36f));
            p1.ClosePath();
            // Third subpath: a small closed shape near the top, within x 57.08–109.53 and y
            // 10.62–44.51.
            p1.MoveTo(new CGPoint(68.92f, 13.26f));
            p1.AddCurveToPoint(new CGPoint(89.94f, 14.32f), new CGPoint(75.98f, 10.62f), new CGPoint(83.95f, 12.88f));
            p1.AddCurveToPoint(new CGPoint(108.31f, 20.05f), new CGPoint(100.27f, 16.81f), new CGPoint(109.53f, 19.53f));
            p1.AddCurveToPoint(new CGPoint(102.01f, 19.38f), new CGPoint(108.08f, 20.21f), new CGPoint(103.76f, 19.60f));
            p1.AddCurveToPoint(new CGPoint(90.17f, 19.90f), new CGPoint(100.27f, 19.15f), new CGPoint(95.94f, 18.54f));
            p1.AddCurveToPoint(new CGPoint(66.95f, 44.36f), new CGPoint(73.93f, 23.75f), new CGPoint(68.08f, 42.70f));
            p1.AddCurveToPoint(new CGPoint(57.08f, 30.32f), new CGPoint(66.79f, 44.51f), new CGPoint(57.69f, 39.76f));
            p1.AddCurveToPoint(new CGPoint(68.92f, 13.26f), new CGPoint(56.7f, 23.45f), new CGPoint(59.13f, 16.88f));
            p1.ClosePath();
            p1.MiterLimit = 4;
            Colors.BrandRed.SetFill();
            p1.Fill();
            // A separate red wedge for the bottom-left corner, bounded by the left slanted edge,
            // the bottom edge out to x 29.91 and a curve back to (5.54, 115.54). The main red path
            // leaves the left edge at y 93.43, so it does not cover this corner.
            var path = new UIBezierPath();
            path.MoveTo(new CGPoint(5.54f, 115.54f));
            path.AddLineTo(new CGPoint(-0.3f, 147.7f));
            path.AddLineTo(new CGPoint(29.91f, 147.7f));
            path.AddCurveToPoint(new CGPoint(5.54f, 115.54f), new CGPoint(16.7f, 142.27f), new CGPoint(7.14f, 130.11f));
            path.ClosePath();
            path.MiterLimit = 4;
            Colors.BrandRed.SetFill();
            path.Fill();
            context.RestoreState();
        }

        /// <summary>
        /// Colour comes first and the scale defaults to 1. At scale 1 the icon occupies x 25–55 and
        /// y 12–42 rather than starting at the origin, so the caller's frame must allow for that
        /// offset. At scale 2 the icon spans x 50–110.
        /// </summary>
        public static void DrawPauseIcon(NSColor color, float scale = 1f)
        {
            CGContext context = UIGraphics.GetCurrentContext();
            context.SaveState();
            context.ScaleCTM(scale, scale);
            // Even-odd is set at construction and applies to all four subpaths. Outer circle,
            // radius 15, centre (40, 27): one crossing, filled. Inner circle, radius about 12.05:
            // two crossings, the ring is left as the visible outline and its inside is empty. The
            // bars lie inside both circles: three crossings, filled.
            var badgePath = new UIBezierPath { UsesEvenOddFillRule = true };
            badgePath.MoveTo(new CGPoint(40, 14.95f));
            badgePath.AddCurveToPoint(new CGPoint(48.56f, 18.49f), new CGPoint(43.23f, 14.95f), new CGPoint(46.28f, 16.21f));
            badgePath.AddCurveToPoint(new CGPoint(52.09f, 27), new CGPoint(50.83f, 20.77f), new CGPoint(52.09f,23.79f));
            badgePath.AddCurveToPoint(new CGPoint(48.56f, 35.51f), new CGPoint(52.09f, 30.21f), new CGPoint(50.83f, 33.23f));
            badgePath.AddCurveToPoint(new CGPoint(40, 39.05f), new CGPoint(46.28f, 37.79f), new CGPoint(43.23f, 39.05f));
            badgePath.AddCurveToPoint(new CGPoint(31.44f, 35.51f), new CGPoint(36.76f, 39.05f), new CGPoint(33.72f, 37.79f));
            badgePath.AddCurveToPoint(new CGPoint(27.91f, 27.000f), new CGPoint(29.16f, 33.23f), new CGPoint(27.91f, 30.21f));
            badgePath.AddCurveToPoint(new CGPoint(31.44f, 18.49f), new CGPoint(27.91f, 23.79f), new CGPoint(29.16f, 20.77f));
            badgePath.AddCurveToPoint(new CGPoint(40, 14.95f), new CGPoint(33.72f, 16.21f), new CGPoint(36.76f, 14.95f));
            badgePath.AddLineTo(new CGPoint(40, 14.95f));
            badgePath.AddLineTo(new CGPoint(40,14.95f));
            badgePath.ClosePath();
            // Outer circle, radius 15 around (40, 27), from the same four-curve construction as
            // the inner one.
            badgePath.MoveTo(new CGPoint(40, 12));
            badgePath.AddCurveToPoint(new CGPoint(25, 27f), new CGPoint(31.71f, 12f), new CGPoint(25f, 18.72f));
            badgePath.AddCurveToPoint(new CGPoint(40, 42f), new CGPoint(25f, 35.28f), new CGPoint(31.71f, 42f));
            badgePath.AddCurveToPoint(new CGPoint(55, 27f), new CGPoint(48.28f, 42f), new CGPoint(55f, 35.28f));
            badgePath.AddCurveToPoint(new CGPoint(40, 12f), new CGPoint(55f, 18.72f), new CGPoint(48.28f, 12f));
            badgePath.AddLineTo(new CGPoint(40,12));
            badgePath.AddLineTo(new CGPoint(40,12));
            badgePath.ClosePath();
            // Left pause bar: 3.81 wide (x 35.04–38.85) and 13.26 tall (y 20.37–33.63), centred
            // vertically on y 27.
            badgePath.MoveTo(new CGPoint(35.04f, 20.37f));
            badgePath.AddLineTo(new CGPoint(38.85f, 20.37f));
            badgePath.AddLineTo(new CGPoint(38.85f, 33.63f));
            badgePath.AddLineTo(new CGPoint(35.04f, 33.63f));
            badgePath.AddLineTo(new CGPoint(35.04f, 20.37f));
            badgePath.AddLineTo(new CGPoint(35.04f, 20.37f));
            badgePath.ClosePath();
            // Right pause bar, the same size as the left one and 2.44 units to its right. It ends
            // at its own starting point without ClosePath; filling treats an open subpath as
            // closed.
            badgePath.MoveTo(new CGPoint(41.29f, 20.37f));
            badgePath.AddLineTo(new CGPoint(45.11f, 20.37f));
            badgePath.AddLineTo(new CGPoint(45.11f, 33.63f));
            badgePath.AddLineTo(new CGPoint(41.29f, 33.63f));
            badgePath.AddLineTo(new CGPoint(41.29f, 20.37f));
            badgePath.AddLineTo(new CGPoint(41.29f,20.37f));
            // Every subpath gets one colour; the transparent inner disk is produced by the fill
            // rule, not by a second colour.
            color.SetFill();
            badgePath.Fill();
            context.RestoreState();
        }
    }
}
