/*
 * Draws a speed-and-cadence sensor icon as two filled vector shapes in a single colour. Both
 * shapes are drawn on a fixed design grid of roughly 0 to 53 units wide and 0 to 49 units high,
 * and the result is scaled by the caller's factor. The method saves the context state, scales it,
 * and builds the shape geometry. It then fills both shapes with the chosen colour and restores the
 * state, so the caller's context is left as it was found.
 */
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.PaintCode.Base;
using CoreGraphics;
using AppKit;

namespace ElneTia.Mac.ViewElements
{
    // ------------------------------
    // ICONS
    public static partial class Icons
    {
        //// Drawing Methods
        // ------------------------------
        /// SPEED & CADENCE ICON DRAWING ----------------------------------------------------------
        public static void DrawSpeedCadenceSensorIcon(float scaleSize, NSColor color = null,
          CGContext context = null)
        {
            // When no context is passed, the method draws into the current graphics context, so a
            // caller drawing inside its own paint pass can omit the argument.
            if (context == null)
                context = UIGraphics.GetCurrentContext();

            // State is saved before scaling so that RestoreState at the end also undoes the scale;
            // without this pairing, everything the caller draws afterwards would stay scaled by
            // scaleSize.
            context.SaveState();
            // Scales x and y by the same factor, so the proportions never change. For example,
            // scaleSize 0.5 maps the base bar's right edge at x 42.87 to about 21.4, and scaleSize
            // 1 draws at the raw design coordinates.
            context.ScaleCTM(scaleSize, scaleSize);

            //// cad_bezier Drawing
            var cad_bezierPath = new UIBezierPath();
            // First closed subpath: a roughly circular outline about 12 units in radius around
            // (25, 26). A stem runs from its lower right to a horizontal bar from x 31 to 42.87,
            // which spans y 45.59 to 48.41 and is about 2.8 units thick.
            cad_bezierPath.MoveTo(new CGPoint(38.55f, 45.59f));
            cad_bezierPath.AddLineTo(new CGPoint(32.74f, 35.4f));
            cad_bezierPath.AddLineTo(new CGPoint(32.76f, 35.38f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(34.26f, 18.27f), new CGPoint(37.9f, 31.07f), new CGPoint(38.57f, 23.41f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(17.14f, 16.77f), new CGPoint(29.94f, 13.13f), new CGPoint(22.28f, 12.46f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(15.64f, 33.89f), new CGPoint(12f, 21.08f), new CGPoint(11.33f, 28.75f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(29.1f, 37.49f), new CGPoint(18.93f, 37.8f), new CGPoint(24.31f, 39.24f));
            cad_bezierPath.AddLineTo(new CGPoint(33.67f, 45.58f));
            cad_bezierPath.AddLineTo(new CGPoint(31f, 45.58f));
            cad_bezierPath.AddLineTo(new CGPoint(31f, 48.41f));
            cad_bezierPath.AddLineTo(new CGPoint(42.87f, 48.41f));
            cad_bezierPath.AddLineTo(new CGPoint(42.87f, 45.59f));
            cad_bezierPath.AddLineTo(new CGPoint(38.55f, 45.59f));
            cad_bezierPath.ClosePath();
            // Second subpath: a circle of radius 9.22 around (24.97, 26.19), from 15.75 to 34.19
            // on x. It has a small notched hub at its lower right. Because it lies inside the
            // first outline and the even-odd rule is on, it becomes a hole, leaving a ring about 3
            // units thick.
            cad_bezierPath.MoveTo(new CGPoint(25f, 35.41f));
            cad_bezierPath.AddLineTo(new CGPoint(24.97f, 35.41f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(15.75f, 26.19f), new CGPoint(19.87f, 35.41f), new CGPoint(15.75f, 31.28f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(24.97f, 16.97f), new CGPoint(15.75f, 21.1f), new CGPoint(19.87f, 16.97f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(34.19f, 26.19f), new CGPoint(30.06f, 16.97f), new CGPoint(34.19f, 21.1f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(31.25f, 32.93f), new CGPoint(34.19f, 28.75f), new CGPoint(33.12f, 31.19f));
            cad_bezierPath.AddLineTo(new CGPoint(28.3f, 27.56f));
            cad_bezierPath.AddLineTo(new CGPoint(28.3f, 27.56f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(26.45f, 22.97f), new CGPoint(29.06f, 25.78f), new CGPoint(28.23f, 23.73f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(21.86f, 24.82f), new CGPoint(24.67f, 22.21f), new CGPoint(22.61f, 23.04f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(23.71f, 29.41f), new CGPoint(21.1f, 26.6f), new CGPoint(21.93f, 28.66f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(24.59f, 29.66f), new CGPoint(23.99f, 29.53f), new CGPoint(24.29f, 29.61f));
            cad_bezierPath.AddLineTo(new CGPoint(27.63f, 35f));
            cad_bezierPath.AddLineTo(new CGPoint(27.6f, 35.01f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(24.92f, 35.41f), new CGPoint(26.73f, 35.28f), new CGPoint(25.83f, 35.41f));
            cad_bezierPath.AddLineTo(new CGPoint(25f, 35.41f));
            cad_bezierPath.ClosePath();
            // Six short closed arc pieces follow, each starting with its own MoveTo. They sit to
            // the left of and above the ring at about twice its radius, so they are outside both
            // earlier subpaths and fill as solid marks.
            cad_bezierPath.MoveTo(new CGPoint(0.76f, 22f));
            cad_bezierPath.AddLineTo(new CGPoint(4.29f, 22.31f));
            cad_bezierPath.AddLineTo(new CGPoint(4.31f, 22.2f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(6.2f, 16.7f), new CGPoint(4.68f, 20.29f), new CGPoint(5.32f, 18.44f));
            cad_bezierPath.AddLineTo(new CGPoint(3.08f, 15f));
            cad_bezierPath.AddLineTo(new CGPoint(3.08f, 15.01f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(0.79f, 21.85f), new CGPoint(1.98f, 17.16f), new CGPoint(1.21f, 19.47f));
            cad_bezierPath.AddLineTo(new CGPoint(0.76f, 22f));
            cad_bezierPath.ClosePath();
            cad_bezierPath.MoveTo(new CGPoint(8.71f, 39.61f));
            cad_bezierPath.AddLineTo(new CGPoint(5.78f, 41.61f));
            cad_bezierPath.AddLineTo(new CGPoint(5.74f, 41.56f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(8.1f, 44.09f), new CGPoint(6.46f, 42.45f), new CGPoint(7.25f, 43.3f));
            cad_bezierPath.AddLineTo(new CGPoint(10.3f, 41.32f));
            cad_bezierPath.AddLineTo(new CGPoint(10.28f, 41.3f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(8.77f, 39.68f), new CGPoint(9.75f, 40.79f), new CGPoint(9.24f, 40.24f));
            cad_bezierPath.AddLineTo(new CGPoint(8.71f, 39.61f));
            cad_bezierPath.ClosePath();
            // This piece is the topmost one, spanning x 16.32 to 33.26 near y 1 to 6.4, just above
            // the ring.
            cad_bezierPath.MoveTo(new CGPoint(17.88f, 6.38f));
            cad_bezierPath.AddLineTo(new CGPoint(17.91f, 6.37f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(31.75f, 6.25f), new CGPoint(22.38f, 4.74f), new CGPoint(27.26f, 4.7f));
            cad_bezierPath.AddLineTo(new CGPoint(33.26f, 3f));
            cad_bezierPath.AddLineTo(new CGPoint(33.26f, 3f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(16.32f, 3.15f), new CGPoint(27.78f, 1.01f), new CGPoint(21.77f, 1.06f));
            cad_bezierPath.AddLineTo(new CGPoint(17.88f, 6.38f));
            cad_bezierPath.ClosePath();
            cad_bezierPath.MoveTo(new CGPoint(3.92f, 26.51f));
            cad_bezierPath.AddLineTo(new CGPoint(0.37f, 26.2f));
            cad_bezierPath.AddLineTo(new CGPoint(0.37f, 26.17f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(0.82f, 30.86f), new CGPoint(0.37f, 27.74f), new CGPoint(0.52f, 29.32f));
            cad_bezierPath.AddLineTo(new CGPoint(4.24f, 29.8f));
            cad_bezierPath.AddLineTo(new CGPoint(4.24f, 29.78f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(3.92f, 26.49f), new CGPoint(4.05f, 28.69f), new CGPoint(3.94f, 27.59f));
            cad_bezierPath.AddLineTo(new CGPoint(3.92f, 26.51f));
            cad_bezierPath.ClosePath();
            cad_bezierPath.MoveTo(new CGPoint(6.36f, 36.07f));
            cad_bezierPath.AddLineTo(new CGPoint(6.33f, 36.01f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(5.4f, 34.02f), new CGPoint(5.98f, 35.36f), new CGPoint(5.67f, 34.7f));
            cad_bezierPath.AddLineTo(new CGPoint(2f, 34.88f));
            cad_bezierPath.AddLineTo(new CGPoint(1.96f, 34.77f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(3.35f, 37.89f), new CGPoint(2.35f, 35.84f), new CGPoint(2.81f, 36.88f));
            cad_bezierPath.AddLineTo(new CGPoint(6.36f, 36.07f));
            cad_bezierPath.ClosePath();
            cad_bezierPath.MoveTo(new CGPoint(8.35f, 13.31f));
            cad_bezierPath.AddLineTo(new CGPoint(8.38f, 13.27f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(14.17f, 8.15f), new CGPoint(9.98f, 11.22f), new CGPoint(11.95f, 9.48f));
            cad_bezierPath.AddLineTo(new CGPoint(12.5f, 5f));
            cad_bezierPath.AddLineTo(new CGPoint(12.37f, 5.08f));
            cad_bezierPath.AddCurveToPoint(new CGPoint(5.34f, 11.41f), new CGPoint(9.64f, 6.72f), new CGPoint(7.25f, 8.87f));
            cad_bezierPath.AddLineTo(new CGPoint(8.35f, 13.31f));
            cad_bezierPath.ClosePath();
            cad_bezierPath.MiterLimit = 4f;

            // Even-odd filling is what turns the inner circle into a hole. With the nonzero rule
            // and both circles wound the same way, the whole disc would fill solid instead.
            cad_bezierPath.UsesEvenOddFillRule = true;

            //// projection_bezier Drawing
            var projection_bezierPath = new UIBezierPath();
            // Second shape: one closed crescent-like band to the right of the ring. It runs from
            // about (35.6, 8) at the top down to (40.6, 42), and its outer edge bulges out to near
            // x 52.6.
            projection_bezierPath.MoveTo(new CGPoint(46.1f, 26.21f));
            projection_bezierPath.AddLineTo(new CGPoint(46.1f, 26.2f));
            projection_bezierPath.AddCurveToPoint(new CGPoint(39.95f, 41.05f), new CGPoint(46.1f, 31.77f), new CGPoint(43.89f, 37.11f));
            projection_bezierPath.AddLineTo(new CGPoint(40.56f, 42f));
            projection_bezierPath.AddLineTo(new CGPoint(43.89f, 42f));
            projection_bezierPath.AddLineTo(new CGPoint(43.88f, 42.01f));
            // The outer edge curves from (43.89, 42) back up to (40.85, 7.38), and the next curve
            // tapers the band to its top end near (36.97, 4.71).
            projection_bezierPath.AddCurveToPoint(new CGPoint(40.85f, 7.38f), new CGPoint(52.61f, 31.61f), new CGPoint(51.25f, 16.11f));
            projection_bezierPath.AddCurveToPoint(new CGPoint(36.97f, 4.71f), new CGPoint(39.64f, 6.37f), new CGPoint(38.34f, 5.48f));
            projection_bezierPath.AddLineTo(new CGPoint(35.64f, 8f));
            projection_bezierPath.AddLineTo(new CGPoint(35.56f, 7.95f));
            projection_bezierPath.AddCurveToPoint(new CGPoint(46.1f, 26.22f), new CGPoint(42.08f, 11.72f), new CGPoint(46.1f, 18.68f));
            projection_bezierPath.AddLineTo(new CGPoint(46.1f, 26.21f));
            projection_bezierPath.ClosePath();
            projection_bezierPath.MiterLimit = 4f;

            // This path has only one subpath, so even-odd filling leaves no holes in it.
            projection_bezierPath.UsesEvenOddFillRule = true;


            //// Color Declarations
            color = color ?? Colors.White;

            //// Group 2
            color.SetFill();
            // Both paths are filled with the single fill colour set just above. A null colour
            // falls back to Colors.White, so callers that pass no colour get a white icon.
            cad_bezierPath.Fill();

            //// Group 3
            projection_bezierPath.Fill();

            // Restores the state saved before scaling, which undoes the scale and any change to
            // the fill colour. Every path through the method reaches this call, so the save and
            // restore stay paired.
            context.RestoreState();
        }
    }
}
