/*
 * Draws four fixed vector icons into the current graphics context: a play triangle inside a ring,
 * a red error badge with an exclamation mark, a stopwatch, and a person silhouette. Every method
 * follows the same sequence. It fetches the current context, saves its state, and applies a scale,
 * plus a translation for the profile icon. It then builds a bezier path from hard-coded points,
 * fills it, and restores the state. The caller must already have a current drawing context when
 * calling, and the icons share no state beyond that context.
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
        /// Coordinates are in unscaled units, and the icon spans x 25 to 55 and y 12 to 42 around
        /// the centre (40, 27). With scale 2, that box becomes x 50 to 110 and y 24 to 84, so the
        /// caller must allow room for the scaled size.
        /// </summary>
        public static void DrawPlayIcon(NSColor color, float scale = 1)
        {
            var context = UIGraphics.GetCurrentContext();
            
            // Saving before scaling lets the later RestoreState undo both the scale and the fill
            // colour. Without it, every later drawing by the caller would stay scaled.
            context.SaveState();
            context.ScaleCTM(scale, scale);

            // The even-odd rule produces the shape. A point inside only the outer circle is
            // covered once and filled. A point inside both circles is covered twice and left
            // empty, which makes the ring. The triangle sits inside both circles, so it is covered
            // three times and filled again.
            var path = new UIBezierPath {UsesEvenOddFillRule = true};

            // This first subpath is the inner circle, radius about 12.1 around (40, 27). Together
            // with the outer circle it sets the ring thickness to about 2.9 units.
            path.MoveTo(new CGPoint(40f, 14.95f));
            path.AddCurveToPoint(new CGPoint(48.56f, 18.49f), new CGPoint(43.24f, 14.95f), new CGPoint(46.27f, 16.21f));
            path.AddCurveToPoint(new CGPoint(52.09f, 27f), new CGPoint(50.83f, 20.77f), new CGPoint(52.09f, 23.79f));
            path.AddCurveToPoint(new CGPoint(48.56f, 35.51f), new CGPoint(52.09f, 30.21f), new CGPoint(50.83f, 33.23f));
            path.AddCurveToPoint(new CGPoint(40f, 39.05f), new CGPoint(46.27f, 37.79f), new CGPoint(43.24f, 39.05f));
            path.AddCurveToPoint(new CGPoint(31.44f, 35.51f), new CGPoint(36.76f, 39.05f), new CGPoint(33.72f, 37.79f));
            path.AddCurveToPoint(new CGPoint(27.91f, 27f), new CGPoint(29.17f, 33.23f), new CGPoint(27.91f, 30.21f));
            path.AddCurveToPoint(new CGPoint(31.44f, 18.49f), new CGPoint(27.91f, 23.79f), new CGPoint(29.17f, 20.77f));
            path.AddCurveToPoint(new CGPoint(40f, 14.95f), new CGPoint(33.72f, 16.21f), new CGPoint(36.76f, 14.95f));
            path.AddLineTo(new CGPoint(40f, 14.95f));
            path.AddLineTo(new CGPoint(40f, 14.95f));
            path.ClosePath();
            // The outer circle has radius 15 around the same centre. Its cubic control points sit
            // 8.28 units from the axis points, which approximates a quarter circle per segment.
            path.MoveTo(new CGPoint(40f, 12f));
            path.AddCurveToPoint(new CGPoint(25f, 27f), new CGPoint(31.72f, 12f), new CGPoint(25f, 18.72f));
            path.AddCurveToPoint(new CGPoint(40f, 42f), new CGPoint(25f, 35.28f), new CGPoint(31.72f, 42f));
            path.AddCurveToPoint(new CGPoint(55f, 27f), new CGPoint(48.28f, 42f), new CGPoint(55f, 35.28f));
            path.AddCurveToPoint(new CGPoint(40f, 12f), new CGPoint(55f, 18.72f), new CGPoint(48.28f, 12f));
            path.AddLineTo(new CGPoint(40f, 12f));
            path.AddLineTo(new CGPoint(40f, 12f));
            path.ClosePath();
            // The triangle points right, with its tip at (48.12, 27.18). It is filled only because
            // it lies inside the hole of the ring under the even-odd rule.
            path.MoveTo(new CGPoint(36.4f, 34.46f));
            path.AddLineTo(new CGPoint(36.4f, 19.91f));
            path.AddLineTo(new CGPoint(48.12f, 27.18f));
            path.AddLineTo(new CGPoint(36.4f, 34.46f));
            path.AddLineTo(new CGPoint(36.4f, 34.46f));
            path.AddLineTo(new CGPoint(36.4f, 34.46f));
            path.ClosePath();
            color.SetFill();
            path.Fill();

            context.RestoreState();
        }

        /// <summary>
        /// This icon takes no colour, so its red badge and white mark are fixed. The unscaled icon
        /// occupies an 17.98 by 17.98 box at the origin.
        /// </summary>
        public static void DrawRideDeviceErrorIcon(float scale = 1)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            context.ScaleCTM(scale, scale);

            // The colour is created on each call and is only used for the badge fill below.
            NSColor errorColor = UIColor.FromRGBA(0.805f, 0.033f, 0.127f, 1.000f);

            //// Canvas Drawing
            var exclamationPointVerticalStickPath = UIBezierPath.FromRect(new CGRect(7.87f, 3.72f, 2.25f, 10.55f));
            // The white bar is drawn first so it shows through the holes of the red badge drawn
            // next. It spans x 7.87 to 10.12, which is wider than the holes at x 8.22 to 9.76. The
            // red fill covers the extra width and the gap between y 11.01 and 12.42, leaving white
            // only in the exclamation shapes. Reversing the order would paint white over the
            // badge.
            Colors.White.SetFill();
            exclamationPointVerticalStickPath.Fill();


            //// Path Drawing
            var errorIconPath = new UIBezierPath();
            // The outer circle has radius 8.99 and is centred at (8.99, 8.99).
            errorIconPath.MoveTo(new CGPoint(8.99f, 0f));
            errorIconPath.AddCurveToPoint(new CGPoint(-0f, 8.99f), new CGPoint(4.02f, 0f), new CGPoint(-0f, 4.02f));
            errorIconPath.AddCurveToPoint(new CGPoint(8.99f, 17.98f), new CGPoint(-0f, 13.96f), new CGPoint(4.02f, 17.98f));
            errorIconPath.AddCurveToPoint(new CGPoint(17.98f, 8.99f), new CGPoint(13.96f, 17.98f), new CGPoint(17.98f, 13.96f));
            errorIconPath.AddCurveToPoint(new CGPoint(8.99f, 0f), new CGPoint(17.98f, 4.02f), new CGPoint(13.96f, 0f));
            errorIconPath.AddLineTo(new CGPoint(8.99f, 0f));
            errorIconPath.ClosePath();
            // This small square from y 12.42 to 13.88 is the dot of the exclamation mark.
            errorIconPath.MoveTo(new CGPoint(8.22f, 12.42f));
            errorIconPath.AddLineTo(new CGPoint(9.76f, 12.42f));
            errorIconPath.AddLineTo(new CGPoint(9.76f, 13.88f));
            errorIconPath.AddLineTo(new CGPoint(8.22f, 13.88f));
            errorIconPath.AddLineTo(new CGPoint(8.22f, 12.42f));
            errorIconPath.ClosePath();
            // This taller rectangle from y 3.8 to 11.01 is the bar of the exclamation mark.
            errorIconPath.MoveTo(new CGPoint(8.22f, 3.8f));
            errorIconPath.AddLineTo(new CGPoint(9.76f, 3.8f));
            errorIconPath.AddLineTo(new CGPoint(9.76f, 11.01f));
            errorIconPath.AddLineTo(new CGPoint(8.22f, 11.01f));
            errorIconPath.AddLineTo(new CGPoint(8.22f, 3.8f));
            errorIconPath.ClosePath();
            errorIconPath.MiterLimit = 4f;
            // With the even-odd rule, the dot and bar rectangles become holes in the red disc. The
            // white rectangle painted earlier shows through them.
            errorIconPath.UsesEvenOddFillRule = true;
            errorColor.SetFill();
            errorIconPath.Fill();

            context.RestoreState();
        }

        /// <summary>
        /// The fill colour defaults to null rather than a colour because an optional parameter
        /// needs a compile-time constant.
        /// </summary>
        public static void DrawTimer(float scale = 1, NSColor fillColor = null)
        {
            // Passing null, or omitting the argument, substitutes Colors.Grey, so callers cannot
            // get an uncoloured fill.
            if (fillColor == null) fillColor = Colors.Grey;
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            context.ScaleCTM(scale, scale);
            
            //// Bezier Drawing
            var timerPath = new UIBezierPath();
            // The outer outline starts at the stem under the crown button. It steps around the top
            // button, drops to the small side button, and then closes the round body with four
            // curves.
            timerPath.MoveTo(new CGPoint(23.5f, 5.83f));
            timerPath.AddLineTo(new CGPoint(23.5f, 2.83f));
            timerPath.AddLineTo(new CGPoint(27.38f, 2.83f));
            timerPath.AddLineTo(new CGPoint(27.38f, 0.31f));
            timerPath.AddLineTo(new CGPoint(16.62f, 0.31f));
            timerPath.AddLineTo(new CGPoint(16.62f, 2.81f));
            timerPath.AddLineTo(new CGPoint(20.5f, 2.81f));
            timerPath.AddLineTo(new CGPoint(20.5f, 5.81f));
            timerPath.AddLineTo(new CGPoint(20.36f, 5.82f));
            timerPath.AddCurveToPoint(new CGPoint(10.65f, 8.88f), new CGPoint(16.93f, 6.06f), new CGPoint(13.6f, 7.11f));
            timerPath.AddLineTo(new CGPoint(8.52f, 5.8f));
            timerPath.AddLineTo(new CGPoint(6.1f, 7.57f));
            timerPath.AddLineTo(new CGPoint(8.31f, 10.57f));
            timerPath.AddLineTo(new CGPoint(8.19f, 10.67f));
            timerPath.AddCurveToPoint(new CGPoint(4.94f, 41.54f), new CGPoint(-1.24f, 18.3f), new CGPoint(-2.69f, 32.12f));
            timerPath.AddCurveToPoint(new CGPoint(35.81f, 44.79f), new CGPoint(12.57f, 50.96f), new CGPoint(26.39f, 52.42f));
            timerPath.AddCurveToPoint(new CGPoint(39.06f, 13.92f), new CGPoint(45.23f, 37.16f), new CGPoint(46.69f, 23.34f));
            timerPath.AddCurveToPoint(new CGPoint(23.53f, 5.83f), new CGPoint(35.23f, 9.18f), new CGPoint(29.6f, 6.26f));
            timerPath.AddLineTo(new CGPoint(23.5f, 5.83f));
            timerPath.ClosePath();
            // The inner dial circle has radius about 19.46 around (22, 27.73). This path does not
            // set UsesEvenOddFillRule, so whether the dial is cut out of the body depends on the
            // default fill rule and the winding direction of each subpath.
            timerPath.MoveTo(new CGPoint(22f, 47.19f));
            timerPath.AddLineTo(new CGPoint(22f, 47.19f));
            timerPath.AddCurveToPoint(new CGPoint(2.54f, 27.73f), new CGPoint(11.25f, 47.19f), new CGPoint(2.54f, 38.48f));
            timerPath.AddCurveToPoint(new CGPoint(22f, 8.27f), new CGPoint(2.54f, 16.98f), new CGPoint(11.25f, 8.27f));
            timerPath.AddCurveToPoint(new CGPoint(41.46f, 27.73f), new CGPoint(32.75f, 8.27f), new CGPoint(41.46f, 16.98f));
            timerPath.AddLineTo(new CGPoint(41.46f, 27.71f));
            timerPath.AddCurveToPoint(new CGPoint(21.98f, 47.19f), new CGPoint(41.46f, 38.47f), new CGPoint(32.74f, 47.19f));
            timerPath.AddLineTo(new CGPoint(22f, 47.19f));
            timerPath.ClosePath();
            // This polygon is the hand. It runs from a vertical stroke at x 20.75 to 23.25 and
            // bends at (20.75, 26.97) toward the lower right, ending near (32.63, 36.31).
            timerPath.MoveTo(new CGPoint(23.25f, 15.39f));
            timerPath.AddLineTo(new CGPoint(20.75f, 15.39f));
            timerPath.AddLineTo(new CGPoint(20.75f, 26.97f));
            timerPath.AddLineTo(new CGPoint(30.78f, 37.99f));
            timerPath.AddLineTo(new CGPoint(32.63f, 36.31f));
            timerPath.AddLineTo(new CGPoint(23.25f, 26f));
            timerPath.AddLineTo(new CGPoint(23.25f, 15.39f));
            timerPath.ClosePath();
            fillColor.SetFill();
            timerPath.Fill();

            context.RestoreState();
        }

        /// <summary>
        /// The offset defaults to (0, 0), which equals CGPoint.Empty, so the default call applies
        /// no translation.
        /// </summary>
        public static void DrawProfileIcon(float scale = 1, CGPoint offset = default(CGPoint))
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // The translation is applied before the scale, so the offset is in the caller's units
            // and is not scaled. With offset (10, 5) and scale 2, an icon point (x, y) lands at
            // (10 + 2x, 5 + 2y). Swapping the two calls would double the offset.
            if (offset != CGPoint.Empty) context.TranslateCTM(offset.X, offset.Y);
            context.ScaleCTM(scale, scale);

            //// Bezier Drawing
            var bezierPath = new UIBezierPath();
            // The first subpath is the filled silhouette. It covers the full 50 by 50 box, with
            // the shoulders along the bottom and the head above them.
            bezierPath.MoveTo(new CGPoint(50f, 49.98f));
            bezierPath.AddLineTo(new CGPoint(0f, 49.98f));
            bezierPath.AddLineTo(new CGPoint(0f, 43.66f));
            bezierPath.AddCurveToPoint(new CGPoint(5.16f, 37.19f), new CGPoint(0f, 39.87f), new CGPoint(4.63f, 37.47f));
            bezierPath.AddLineTo(new CGPoint(5.34f, 37.12f));
            bezierPath.AddLineTo(new CGPoint(16.6f, 32.9f));
            bezierPath.AddLineTo(new CGPoint(16.6f, 32.78f));
            bezierPath.AddLineTo(new CGPoint(16.72f, 32.9f));
            bezierPath.AddCurveToPoint(new CGPoint(11.28f, 24.83f), new CGPoint(14.36f, 30.62f), new CGPoint(12.51f, 27.87f));
            bezierPath.AddCurveToPoint(new CGPoint(11.19f, 8.47f), new CGPoint(11.04f, 24.16f), new CGPoint(8.43f, 15.83f));
            bezierPath.AddCurveToPoint(new CGPoint(25f, 0.02f), new CGPoint(13.85f, 1.27f), new CGPoint(21.3f, -0.19f));
            bezierPath.AddCurveToPoint(new CGPoint(38.81f, 8.49f), new CGPoint(28.68f, -0.2f), new CGPoint(36.15f, 1.27f));
            bezierPath.AddCurveToPoint(new CGPoint(38.81f, 24.55f), new CGPoint(41.57f, 15.85f), new CGPoint(38.96f, 24.2f));
            bezierPath.AddLineTo(new CGPoint(38.83f, 24.49f));
            bezierPath.AddCurveToPoint(new CGPoint(33.53f, 32.65f), new CGPoint(37.66f, 27.55f), new CGPoint(35.85f, 30.33f));
            bezierPath.AddLineTo(new CGPoint(33.38f, 32.92f));
            bezierPath.AddLineTo(new CGPoint(44.82f, 37.21f));
            bezierPath.AddCurveToPoint(new CGPoint(49.98f, 43.68f), new CGPoint(45.34f, 37.48f), new CGPoint(49.98f, 39.89f));
            bezierPath.AddLineTo(new CGPoint(49.98f, 50f));
            bezierPath.AddLineTo(new CGPoint(50f, 49.98f));
            bezierPath.ClosePath();
            // The second subpath traces the same figure inset by about 3.65 units. It forms the
            // inner edge of the outline, so the filled result depends on the fill rule and the
            // winding of both subpaths.
            bezierPath.MoveTo(new CGPoint(3.65f, 46.33f));
            bezierPath.AddLineTo(new CGPoint(46.35f, 46.33f));
            bezierPath.AddLineTo(new CGPoint(46.35f, 43.66f));
            bezierPath.AddCurveToPoint(new CGPoint(43.25f, 40.49f), new CGPoint(46.35f, 42.52f), new CGPoint(44.4f, 41.07f));
            bezierPath.AddLineTo(new CGPoint(29.74f, 35.42f));
            bezierPath.AddLineTo(new CGPoint(29.74f, 31f));
            bezierPath.AddLineTo(new CGPoint(30.45f, 30.47f));
            bezierPath.AddCurveToPoint(new CGPoint(35.36f, 23.32f), new CGPoint(33.55f, 28.15f), new CGPoint(35.34f, 23.37f));
            bezierPath.AddCurveToPoint(new CGPoint(35.36f, 9.74f), new CGPoint(35.38f, 23.27f), new CGPoint(37.67f, 15.9f));
            bezierPath.AddCurveToPoint(new CGPoint(25.04f, 3.66f), new CGPoint(32.93f, 3.22f), new CGPoint(25.17f, 3.66f));
            bezierPath.AddLineTo(new CGPoint(24.88f, 3.66f));
            bezierPath.AddCurveToPoint(new CGPoint(14.55f, 9.74f), new CGPoint(24.56f, 3.66f), new CGPoint(17.02f, 3.27f));
            bezierPath.AddCurveToPoint(new CGPoint(14.55f, 23.4f), new CGPoint(12.23f, 15.92f), new CGPoint(14.55f, 23.33f));
            bezierPath.AddCurveToPoint(new CGPoint(19.44f, 30.46f), new CGPoint(14.55f, 23.47f), new CGPoint(16.39f, 28.15f));
            bezierPath.AddLineTo(new CGPoint(20.15f, 30.99f));
            bezierPath.AddLineTo(new CGPoint(20.15f, 35.41f));
            bezierPath.AddLineTo(new CGPoint(6.72f, 40.46f));
            bezierPath.AddCurveToPoint(new CGPoint(3.62f, 43.63f), new CGPoint(5.41f, 41.14f), new CGPoint(3.62f, 42.59f));
            bezierPath.AddLineTo(new CGPoint(3.62f, 46.3f));
            bezierPath.AddLineTo(new CGPoint(3.65f, 46.33f));
            bezierPath.ClosePath();
            bezierPath.MiterLimit = 4;
            // The fill is fixed to white with no colour parameter, so the icon is only visible on
            // a non-white background.
            Colors.White.SetFill();
            bezierPath.Fill();

            context.RestoreState();
        }
    }
}
