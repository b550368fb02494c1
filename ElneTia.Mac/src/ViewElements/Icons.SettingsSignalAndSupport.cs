/*
 * Draws four fixed vector icons into the current graphics context from hard-coded coordinates in
 * an unscaled design space about 50 units square. The shapes are a hexagonal frame around a ring,
 * five bars of rising height, a circular outline around a dot and hooked stroke, and a square
 * frame with a diagonal bar and a corner cap. Each method fetches the current context, saves its
 * state, optionally translates by an offset, scales, then builds and fills its paths and restores
 * the state. Callers must invoke these while a drawing context is current, because nothing here
 * creates one.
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

        #region Drawing

        /// <summary>
        /// The hexagon spans x 0 to 50.26 and y 3 to 45.78, so at scale s it covers about 50.26s by
        /// 42.78s. Translation is applied before scaling, so the offset is in the caller's unscaled
        /// units. For example, with scale 0.5 and offset (10, 10), the hexagon's right vertex
        /// (50.26, 24.39) lands at (35.13, 22.195).
        /// </summary>
        public static void DrawSettingsIcon(float scale = 1, CGPoint offset = default(CGPoint))
        {
            // General Declarations
            CGContext context = UIGraphics.GetCurrentContext();

            // Paired with the RestoreState at the end, so the translation, scale and white fill
            // set below do not carry into whatever the caller draws next.
            context.SaveState();

            // A zero offset skips the translate call; translating by zero would leave the same
            // result.
            if (offset != CGPoint.Empty)
                context.TranslateCTM(offset.X, offset.Y);

            context.ScaleCTM(scale, scale);

            // Group
            {
                // Hex Path
                UIBezierPath hexPath = new UIBezierPath();
                // The outer hexagon is traced first and the inset hexagon second, in the opposite
                // direction. Under either nonzero or even-odd filling the inner one becomes a
                // hole, leaving a frame about 3.6 units thick at top and bottom and 4.3 at the
                // sides.
                hexPath.MoveTo(new CGPoint(37.69f, 3f));
                hexPath.AddLineTo(new CGPoint(12.57f, 3f));
                hexPath.AddLineTo(new CGPoint(-0f, 24.39f));
                hexPath.AddLineTo(new CGPoint(12.57f, 45.78f));
                hexPath.AddLineTo(new CGPoint(37.69f, 45.78f));
                hexPath.AddLineTo(new CGPoint(50.26f, 24.39f));
                hexPath.AddLineTo(new CGPoint(37.69f, 3f));
                hexPath.ClosePath();
                hexPath.MoveTo(new CGPoint(35.54f, 42.17f));
                hexPath.AddLineTo(new CGPoint(14.72f, 42.17f));
                hexPath.AddLineTo(new CGPoint(4.3f, 24.39f));
                hexPath.AddLineTo(new CGPoint(14.72f, 6.61f));
                hexPath.AddLineTo(new CGPoint(35.54f, 6.61f));
                hexPath.AddLineTo(new CGPoint(45.96f, 24.39f));
                hexPath.AddLineTo(new CGPoint(35.54f, 42.17f));
                hexPath.ClosePath();
                hexPath.MiterLimit = 4;

                // Combined Shape Path
                UIBezierPath combinedShapePath = new UIBezierPath();
                // The outer circle is centred at (25.13, 24.39) with radius 10.41. Each quarter
                // uses Bézier control points 5.75 from the ends, about 0.552 of the radius, the
                // usual circle approximation. The leading zero-length line does not change the
                // shape.
                combinedShapePath.MoveTo(new CGPoint(25.13f, 14.15f));
                combinedShapePath.AddLineTo(new CGPoint(25.13f, 14.15f));
                combinedShapePath.AddCurveToPoint(new CGPoint(14.72f, 24.39f), new CGPoint(19.38f, 14.15f), new CGPoint(14.72f, 18.73f));
                combinedShapePath.AddCurveToPoint(new CGPoint(25.13f, 34.63f), new CGPoint(14.72f, 30.05f), new CGPoint(19.38f, 34.63f));
                combinedShapePath.AddCurveToPoint(new CGPoint(35.54f, 24.39f), new CGPoint(30.88f, 34.63f), new CGPoint(35.54f, 30.05f));
                combinedShapePath.AddLineTo(new CGPoint(35.54f, 24.39f));
                combinedShapePath.AddCurveToPoint(new CGPoint(25.13f, 14.15f), new CGPoint(35.54f, 18.73f), new CGPoint(30.88f, 14.15f));
                combinedShapePath.ClosePath();
                // The inner circle has radius 7.49 and runs the opposite way round to the outer
                // one, so the fill leaves a ring about 2.9 units wide.
                combinedShapePath.MoveTo(new CGPoint(25.13f, 31.76f));
                combinedShapePath.AddLineTo(new CGPoint(25.13f, 31.76f));
                combinedShapePath.AddCurveToPoint(new CGPoint(17.64f, 24.4f), new CGPoint(20.99f, 31.76f), new CGPoint(17.64f, 28.47f));
                combinedShapePath.AddCurveToPoint(new CGPoint(25.13f, 17.04f), new CGPoint(17.64f, 20.33f), new CGPoint(20.99f, 17.04f));
                combinedShapePath.AddCurveToPoint(new CGPoint(32.62f, 24.4f), new CGPoint(29.27f, 17.04f), new CGPoint(32.62f, 20.33f));
                combinedShapePath.AddLineTo(new CGPoint(32.62f, 24.39f));
                combinedShapePath.AddCurveToPoint(new CGPoint(25.13f, 31.75f), new CGPoint(32.62f, 28.46f), new CGPoint(29.27f, 31.75f));
                combinedShapePath.AddLineTo(new CGPoint(25.13f, 31.76f));
                combinedShapePath.ClosePath();
                combinedShapePath.MiterLimit = 4;

                // Set Color
                Colors.White.SetFill();

                // Draw Path
                hexPath.Fill();
                // Both shapes share the fixed white fill set above. This icon takes no colour
                // parameter, so callers cannot tint it.
                combinedShapePath.Fill();
            }

            context.RestoreState();
        }

        /// <summary>
        /// Has no offset parameter, so the bars are drawn at the origin of the caller's current
        /// transform. They occupy roughly x 1 to 49 and y 7.9 to 42.2 before scaling.
        /// </summary>
        public static void DrawSignalStrengthIcon(nfloat scale, SignalStrength5Bars signalStrength, NSColor activeColor, NSColor inactiveColor)
        {
            // General Declarations
            CGContext context = UIGraphics.GetCurrentContext();

            context.SaveState();

            context.ScaleCTM(scale, scale);

            // Local Color Declarations
            NSColor activetBar1 = signalStrength >= SignalStrength5Bars.Bar1 ? activeColor : inactiveColor;
            // Each bar is active when the strength is at or above that bar's enum member, so this
            // depends on the members being ordered Bar1 to Bar5 by value. For example, Bar3
            // colours bars 1 to 3 with activeColor and bars 4 and 5 with inactiveColor. A value
            // ordered below Bar1 leaves all five inactive.
            NSColor activeBar2 = signalStrength >= SignalStrength5Bars.Bar2 ? activeColor : inactiveColor;
            NSColor activeBar3 = signalStrength >= SignalStrength5Bars.Bar3 ? activeColor : inactiveColor;
            NSColor activeBar4 = signalStrength >= SignalStrength5Bars.Bar4 ? activeColor : inactiveColor;
            NSColor activeBar5 = signalStrength >= SignalStrength5Bars.Bar5 ? activeColor : inactiveColor;

            // Bar 5
            UIBezierPath bar5Path = UIBezierPath.FromRect(new CGRect(45.58f, 7.86f, 3.45f, 34.3f));
            // The fill colour is set again before every bar because neighbouring bars can differ.
            // Without this, a bar would inherit the previous bar's colour.
            activeBar5.SetFill();
            bar5Path.Fill();

            // Bar 4
            UIBezierPath bar4Path = UIBezierPath.FromRect(new CGRect(34.42f, 14.75f, 3.45f, 27.45f));
            // Bars are 3.45 wide and about 11.15 apart. Heights step by about 6.86 (6.85, 13.7,
            // 20.55, 27.45, 34.3), and every bar ends near y 42.1, so they share a common edge and
            // extend toward smaller y.
            activeBar4.SetFill();
            bar4Path.Fill();

            // Bar 3
            UIBezierPath bar3Path = UIBezierPath.FromRect(new CGRect(23.27f, 21.56f, 3.45f, 20.55f));
            activeBar3.SetFill();
            bar3Path.Fill();

            // Bar 2
            UIBezierPath bar2Path = UIBezierPath.FromRect(new CGRect(12.13f, 28.44f, 3.45f, 13.7f));
            activeBar2.SetFill();
            bar2Path.Fill();

            // Bar 1
            UIBezierPath bar1Path = UIBezierPath.FromRect(new CGRect(0.98f, 35.27f, 3.45f, 6.85f));
            // Bar 1 is filled last, but no bars overlap, so drawing order does not affect the
            // result.
            activetBar1.SetFill();
            bar1Path.Fill();

            context.RestoreState();
        }

        /// <summary>
        /// Unlike the settings icon, the scale has no default and the fill colour comes from the
        /// caller. The offset is again applied before scaling.
        /// </summary>
        public static void DrawSupportIcon(float scale, NSColor color, CGPoint offset = default(CGPoint))
        {
            // General Declarations
            CGContext context = UIGraphics.GetCurrentContext();

            context.SaveState();

            if (offset != CGPoint.Empty)
                context.TranslateCTM(offset.X, offset.Y);

            context.ScaleCTM(scale, scale);

            // Group
            {
                // Oval Path
                UIBezierPath ovalPath = new UIBezierPath();
                // The outer circle is centred at (25, 25) with radius 24.63. The inner circle at
                // 150 has radius 21.1 and is traced the opposite way, so filling gives a ring
                // about 3.5 units wide.
                ovalPath.MoveTo(new CGPoint(25f, 0.37f));
                ovalPath.AddLineTo(new CGPoint(25f, 0.37f));
                ovalPath.AddCurveToPoint(new CGPoint(0.37f, 25f), new CGPoint(11.4f, 0.37f), new CGPoint(0.37f, 11.4f));
                ovalPath.AddCurveToPoint(new CGPoint(25f, 49.63f), new CGPoint(0.37f, 38.6f), new CGPoint(11.4f, 49.63f));
                ovalPath.AddCurveToPoint(new CGPoint(49.63f, 25f), new CGPoint(38.6f, 49.63f), new CGPoint(49.63f, 38.6f));
                ovalPath.AddLineTo(new CGPoint(49.63f, 25.03f));
                ovalPath.AddCurveToPoint(new CGPoint(24.97f, 0.37f), new CGPoint(49.63f, 11.41f), new CGPoint(38.59f, 0.37f));
                ovalPath.AddLineTo(new CGPoint(25f, 0.37f));
                ovalPath.ClosePath();
                ovalPath.MoveTo(new CGPoint(25f, 46.1f));
                ovalPath.AddLineTo(new CGPoint(25f, 46.1f));
                ovalPath.AddCurveToPoint(new CGPoint(3.9f, 25f), new CGPoint(13.35f, 46.1f), new CGPoint(3.9f, 36.65f));
                ovalPath.AddCurveToPoint(new CGPoint(25f, 3.9f), new CGPoint(3.9f, 13.35f), new CGPoint(13.35f, 3.9f));
                ovalPath.AddCurveToPoint(new CGPoint(46.1f, 25f), new CGPoint(36.65f, 3.9f), new CGPoint(46.1f, 13.35f));
                ovalPath.AddLineTo(new CGPoint(46.1f, 24.98f));
                ovalPath.AddCurveToPoint(new CGPoint(24.98f, 46.1f), new CGPoint(46.1f, 36.64f), new CGPoint(36.64f, 46.1f));
                ovalPath.AddLineTo(new CGPoint(25f, 46.1f));
                ovalPath.ClosePath();
                ovalPath.MiterLimit = 4;

                //// Combined Shape Path
                UIBezierPath combinedShapePath = new UIBezierPath();
                // The first subpath is a small closed disc of radius about 2.63 centred at (24.27,
                // 35.37).
                combinedShapePath.MoveTo(new CGPoint(24.26f, 38f));
                combinedShapePath.AddLineTo(new CGPoint(24.27f, 38f));
                combinedShapePath.AddCurveToPoint(new CGPoint(21.64f, 35.37f), new CGPoint(22.82f, 38f), new CGPoint(21.64f, 36.82f));
                combinedShapePath.AddCurveToPoint(new CGPoint(24.27f, 32.74f), new CGPoint(21.64f, 33.92f), new CGPoint(22.82f, 32.74f));
                combinedShapePath.AddCurveToPoint(new CGPoint(26.9f, 35.37f), new CGPoint(25.72f, 32.74f), new CGPoint(26.9f, 33.92f));
                combinedShapePath.AddLineTo(new CGPoint(26.9f, 35.38f));
                combinedShapePath.AddCurveToPoint(new CGPoint(24.23f, 38f), new CGPoint(26.87f, 36.83f), new CGPoint(25.69f, 38f));
                combinedShapePath.AddLineTo(new CGPoint(24.26f, 38f));
                combinedShapePath.ClosePath();
                // The second subpath is a stem 3.84 wide between y 27 and 30.17 that curves up
                // into a hook reaching about y 12. Its lowest edge sits 2.57 units above the
                // disc's top at 32.74, so the two parts do not overlap and both fill solid.
                combinedShapePath.MoveTo(new CGPoint(26.19f, 27.38f));
                combinedShapePath.AddLineTo(new CGPoint(26.19f, 30.17f));
                combinedShapePath.AddLineTo(new CGPoint(22.35f, 30.17f));
                combinedShapePath.AddLineTo(new CGPoint(22.35f, 27f));
                combinedShapePath.AddCurveToPoint(new CGPoint(28.41f, 18.71f), new CGPoint(22.35f, 22.41f), new CGPoint(28.41f, 21.92f));
                combinedShapePath.AddCurveToPoint(new CGPoint(24.83f, 16f), new CGPoint(28.41f, 17.24f), new CGPoint(27.28f, 16f));
                combinedShapePath.AddLineTo(new CGPoint(24.81f, 16f));
                combinedShapePath.AddCurveToPoint(new CGPoint(19.57f, 18.67f), new CGPoint(22.74f, 16f), new CGPoint(20.79f, 16.99f));
                combinedShapePath.AddLineTo(new CGPoint(17.08f, 15.81f));
                combinedShapePath.AddLineTo(new CGPoint(17.09f, 15.8f));
                combinedShapePath.AddCurveToPoint(new CGPoint(25.25f, 12.08f), new CGPoint(19.11f, 13.39f), new CGPoint(22.11f, 12.02f));
                combinedShapePath.AddCurveToPoint(new CGPoint(32.93f, 17.99f), new CGPoint(30.03f, 12.08f), new CGPoint(32.93f, 14.6f));
                combinedShapePath.AddCurveToPoint(new CGPoint(26.19f, 27.38f), new CGPoint(32.93f, 23.54f), new CGPoint(26.19f, 24f));
                combinedShapePath.ClosePath();
                combinedShapePath.MiterLimit = 4;

                // Set Color
                color.SetFill();

                // Draw Path
                ovalPath.Fill();
                // Both paths use the caller's colour set just above, filled in one pass each.
                combinedShapePath.Fill();
            }

            context.RestoreState();
        }

        /// <summary>
        /// Builds three separate paths and fills each right after setting the same caller colour.
        /// The parts do not rely on sharing one path for holes.
        /// </summary>
        public static void DrawSupportRequestIcon(float scale, NSColor color, CGPoint offset = default(CGPoint))
        {
            // General Declarations
            CGContext context = UIGraphics.GetCurrentContext();

            context.SaveState();

            if (offset != CGPoint.Empty)
                context.TranslateCTM(offset.X, offset.Y);

            context.ScaleCTM(scale, scale);

            // Pencil Path
            UIBezierPath pencilPath = new UIBezierPath();
            // A small cap sits in the top-right corner, between about x 35.8 and 44 and y 0 and
            // 8.2. Its lower edge runs parallel to the diagonal bar's end edge from 233, about 2.8
            // units away, leaving a visible gap.
            pencilPath.MoveTo(new CGPoint(44f, 4.28f));
            pencilPath.AddLineTo(new CGPoint(44f, 4.27f));
            pencilPath.AddCurveToPoint(new CGPoint(44f, 3.8f), new CGPoint(44.03f, 4.11f), new CGPoint(44.03f, 3.95f));
            pencilPath.AddLineTo(new CGPoint(44.02f, 3.86f));
            pencilPath.AddCurveToPoint(new CGPoint(40.24f, 0.02f), new CGPoint(43.4f, 2.08f), new CGPoint(42.02f, 0.66f));
            pencilPath.AddLineTo(new CGPoint(40.2f, 0f));
            pencilPath.AddCurveToPoint(new CGPoint(39.72f, -0f), new CGPoint(40.04f, -0.03f), new CGPoint(39.88f, -0.03f));
            pencilPath.AddLineTo(new CGPoint(37.88f, -0f));
            pencilPath.AddLineTo(new CGPoint(35.82f, 2f));
            pencilPath.AddLineTo(new CGPoint(42f, 8.18f));
            pencilPath.AddLineTo(new CGPoint(44f, 6.12f));
            pencilPath.AddLineTo(new CGPoint(44f, 4.28f));
            pencilPath.ClosePath();
            pencilPath.MiterLimit = 4;

            color.SetFill();
            pencilPath.Fill();

            // Eraser Path
            UIBezierPath eraserPath = new UIBezierPath();
            // The diagonal bar runs from its wide end at the corner, (33.84, 4) to (40, 10.16),
            // down to a point at (14.22, 29.78). The second subpath from 240 is traced the
            // opposite way, so the fill leaves only the bar's outline.
            eraserPath.MoveTo(new CGPoint(33.84f, 4f));
            eraserPath.AddLineTo(new CGPoint(17.31f, 20.52f));
            eraserPath.AddLineTo(new CGPoint(14.22f, 29.78f));
            eraserPath.AddLineTo(new CGPoint(23.48f, 26.7f));
            eraserPath.AddLineTo(new CGPoint(40f, 10.16f));
            eraserPath.AddLineTo(new CGPoint(33.84f, 4f));
            eraserPath.ClosePath();
            eraserPath.MoveTo(new CGPoint(21.57f, 23.6f));
            eraserPath.AddLineTo(new CGPoint(19.82f, 24.19f));
            eraserPath.AddLineTo(new CGPoint(20.4f, 22.43f));
            eraserPath.AddLineTo(new CGPoint(33.84f, 9f));
            eraserPath.AddLineTo(new CGPoint(35f, 10.16f));
            eraserPath.AddLineTo(new CGPoint(21.57f, 23.6f));
            eraserPath.ClosePath();
            eraserPath.MiterLimit = 4;

            color.SetFill();
            eraserPath.Fill();

            // Paper Path
            UIBezierPath paperPath = new UIBezierPath();
            // A single closed outline forms a square frame 3.54 thick, with its outer edge from
            // -0.23 to 44.23 and its inner edge from 3.31 to 40.69. It starts on the inner right
            // edge, runs round the inner square, then crosses to the outer square. The outline
            // leaves the top-right corner open along two diagonal cuts, to (33.06, -0.23) and back
            // from (44.23, 10.94), where the bar and cap sit.
            paperPath.MoveTo(new CGPoint(40.69f, 14.48f));
            paperPath.AddLineTo(new CGPoint(40.69f, 40.69f));
            paperPath.AddLineTo(new CGPoint(3.31f, 40.69f));
            paperPath.AddLineTo(new CGPoint(3.31f, 3.31f));
            paperPath.AddLineTo(new CGPoint(29.52f, 3.31f));
            paperPath.AddLineTo(new CGPoint(33.06f, -0.23f));
            paperPath.AddLineTo(new CGPoint(-0.23f, -0.23f));
            paperPath.AddLineTo(new CGPoint(-0.23f, 44.23f));
            paperPath.AddLineTo(new CGPoint(44.23f, 44.23f));
            paperPath.AddLineTo(new CGPoint(44.23f, 10.94f));
            paperPath.AddLineTo(new CGPoint(40.69f, 14.48f));
            paperPath.ClosePath();
            paperPath.MiterLimit = 4;

            color.SetFill();
            paperPath.Fill();

            // Undoes the translation, scale and fill colour set during this method.
            context.RestoreState();
        }

        #endregion
    }
}
