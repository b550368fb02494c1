/*
 * Draws flat vector icons into the current graphics context: a video frame with a play triangle,
 * two sets of four corner marks in different proportions, and muted and low-volume speakers. Each
 * method saves the context state, moves to the requested origin, scales, builds paths from fixed
 * design coordinates, fills them with the caller's color, then restores the state. No state is
 * shared between the methods, so they can be called in any order, each drawing into whatever
 * context is current at call time.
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
        #region Canvas Drawings

        /// <summary>
        /// Fills a video frame: a play triangle inside four corner brackets, all within a design
        /// box of x 0..50 and y 6..43 before scaling.
        /// </summary>
        public static void DrawVideoIcon(NSColor color, CGPoint origin, float scale = 1f)
        {
            // Get current drawing context
            var context = UIGraphics.GetCurrentContext();
            // Saving first lets the translate, scale and fill color below be undone by the
            // matching RestoreState, so later drawing in the same context does not inherit them.
            context.SaveState();

            // Translate and scale
            context.TranslateCTM(origin.X, origin.Y);
            // Translation is applied before scaling, so origin is in the caller's units and is not
            // itself scaled, while every path coordinate is scaled and then offset: at scale 2 and
            // origin (10,10), the design point (50,43) lands at (110,96).
            context.ScaleCTM((nfloat)scale, (nfloat)scale);

            // Path drawing
            var videoIconPath = new UIBezierPath();
            // Play triangle, pointing along +x, with its tip at (33.02,24.5) and its base on x =
            // 18.65; the last point repeats the start before the path is closed.
            videoIconPath.MoveTo(new CGPoint(18.65f, 31.88f));
            videoIconPath.AddLineTo(new CGPoint(33.02f, 24.5f));
            videoIconPath.AddLineTo(new CGPoint(18.65f, 17.11f));
            videoIconPath.AddLineTo(new CGPoint(18.65f, 31.88f));
            videoIconPath.ClosePath();
            // First L-shaped corner bracket at x 0, y 6: a vertical arm 3.59 wide reaching to y
            // 16.21 and a horizontal arm 3.55 thick reaching to x 14.43.
            videoIconPath.MoveTo(new CGPoint(0, 16.21f));
            videoIconPath.AddLineTo(new CGPoint(3.59f, 16.21f));
            videoIconPath.AddLineTo(new CGPoint(3.59f, 9.55f));
            videoIconPath.AddLineTo(new CGPoint(14.43f, 9.55f));
            videoIconPath.AddLineTo(new CGPoint(14.43f, 6));
            videoIconPath.AddLineTo(new CGPoint(0, 6));
            videoIconPath.AddLineTo(new CGPoint(0, 16.21f));
            videoIconPath.ClosePath();
            // Mirror of the previous bracket about x = 25 (50 - 14.43 = 35.57, 50 - 3.59 = 46.41),
            // placing it at the x = 50 corner.
            videoIconPath.MoveTo(new CGPoint(35.57f, 6));
            videoIconPath.AddLineTo(new CGPoint(35.57f, 9.55f));
            videoIconPath.AddLineTo(new CGPoint(46.41f, 9.55f));
            videoIconPath.AddLineTo(new CGPoint(46.41f, 16.21f));
            videoIconPath.AddLineTo(new CGPoint(50f, 16.21f));
            videoIconPath.AddLineTo(new CGPoint(50f, 6));
            videoIconPath.AddLineTo(new CGPoint(35.57f, 6));
            videoIconPath.ClosePath();
            // Bracket at the y = 43 edge; its horizontal arm runs from y 39.45 to 43 and its
            // vertical arm reaches down to y 32.94.
            videoIconPath.MoveTo(new CGPoint(3.59f, 32.94f));
            videoIconPath.AddLineTo(new CGPoint(0, 32.94f));
            videoIconPath.AddLineTo(new CGPoint(0, 43));
            videoIconPath.AddLineTo(new CGPoint(14.43f, 43));
            videoIconPath.AddLineTo(new CGPoint(14.43f, 39.45f));
            videoIconPath.AddLineTo(new CGPoint(3.59f, 39.45f));
            videoIconPath.AddLineTo(new CGPoint(3.59f, 32.94f));
            videoIconPath.ClosePath();
            // Mirror of the previous bracket about x = 25, completing the four corners; all five
            // subpaths belong to one path and are painted by a single Fill.
            videoIconPath.MoveTo(new CGPoint(46.41f, 39.45f));
            videoIconPath.AddLineTo(new CGPoint(35.57f, 39.45f));
            videoIconPath.AddLineTo(new CGPoint(35.57f, 43));
            videoIconPath.AddLineTo(new CGPoint(50f, 43));
            videoIconPath.AddLineTo(new CGPoint(50f, 32.94f));
            videoIconPath.AddLineTo(new CGPoint(46.41f, 32.94f));
            videoIconPath.AddLineTo(new CGPoint(46.41f, 39.45f));
            videoIconPath.ClosePath();
            videoIconPath.MiterLimit = 4f;

            // The fill color is set on the context inside the saved state, so the RestoreState
            // that follows also discards it.
            color.SetFill();
            videoIconPath.Fill();
            context.RestoreState();
        }

        /// <summary>
        /// Fills four L-shaped corner brackets in a box of x 0..20 and y 0.22..18.22, each with
        /// arms about 1.79 thick and 7 long in each direction.
        /// </summary>
        public static void DrawVideoNormalScale(NSColor color, CGPoint origin, float scale = 1f)
        {
            // Get current drawing context
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // Translate and scale
            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM((nfloat)scale, (nfloat)scale);

            // Path drawing
            var arrowsPath = new UIBezierPath();
            // Bracket at the x = 20, y = 0.22 corner: horizontal arm from x 13 to 20, vertical arm
            // up to y 7.22.
            arrowsPath.MoveTo(new CGPoint(13f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(18.21f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(18.21f, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(20f, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(20f, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(13f, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(13f, 2.07f));
            arrowsPath.ClosePath();
            arrowsPath.MoveTo(new CGPoint(1.79f, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(7f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(7f, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 7.22f));
            arrowsPath.ClosePath();
            // Bracket at the x = 20, y = 18.22 corner, with its vertical arm starting at y 11.22,
            // so a 4-unit gap separates it from the first bracket.
            arrowsPath.MoveTo(new CGPoint(18.21f, 11.22f));
            arrowsPath.AddLineTo(new CGPoint(18.21f, 16.49f));
            arrowsPath.AddLineTo(new CGPoint(13f, 16.49f));
            arrowsPath.AddLineTo(new CGPoint(13f, 18.22f));
            arrowsPath.AddLineTo(new CGPoint(20f, 18.22f));
            arrowsPath.AddLineTo(new CGPoint(20f, 11.22f));
            arrowsPath.AddLineTo(new CGPoint(18.21f, 11.22f));
            arrowsPath.ClosePath();
            arrowsPath.MoveTo(new CGPoint(7f, 16.49f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 16.49f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 11.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 11.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 18.22f));
            arrowsPath.AddLineTo(new CGPoint(7f, 18.22f));
            arrowsPath.AddLineTo(new CGPoint(7f, 16.49f));
            arrowsPath.ClosePath();
            arrowsPath.MiterLimit = 4f;
            arrowsPath.UsesEvenOddFillRule = true;

            color.SetFill();
            arrowsPath.Fill();
            context.RestoreState();
        }

        /// <summary>
        /// Same four brackets as DrawVideoNormalScale with identical arm sizes, spread over a wider
        /// box of x 0..36 and y 0.22..20.22: the two brackets at x 0 are unchanged, the x = 36 pair
        /// is moved 16 units along x, and the pair at the far y edge is moved 2 units along y.
        /// </summary>
        public static void DrawVideoStretchScale(NSColor color, CGPoint origin, float scale = 1f)
        {
            // Get current drawing context
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // Translate and scale
            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM((nfloat)scale, (nfloat)scale);

            // Path drawing
            var arrowsPath = new UIBezierPath();
            arrowsPath.MoveTo(new CGPoint(29f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(34.21f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(34.21f, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(36f, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(36f, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(29f, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(29f, 2.07f));
            arrowsPath.ClosePath();
            arrowsPath.MoveTo(new CGPoint(1.79f, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(7f, 2.07f));
            arrowsPath.AddLineTo(new CGPoint(7f, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 0.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 7.22f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 7.22f));
            arrowsPath.ClosePath();
            // Far-corner bracket, 2 units further along y than in the normal-scale version (13.22
            // versus 11.22), which widens the gap between the two x = 36 brackets to 6 units.
            arrowsPath.MoveTo(new CGPoint(34.21f, 13.22f));
            arrowsPath.AddLineTo(new CGPoint(34.21f, 18.49f));
            arrowsPath.AddLineTo(new CGPoint(29f, 18.49f));
            arrowsPath.AddLineTo(new CGPoint(29f, 20.22f));
            arrowsPath.AddLineTo(new CGPoint(36f, 20.22f));
            arrowsPath.AddLineTo(new CGPoint(36f, 13.22f));
            arrowsPath.AddLineTo(new CGPoint(34.21f, 13.22f));
            arrowsPath.ClosePath();
            arrowsPath.MoveTo(new CGPoint(7f, 18.49f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 18.49f));
            arrowsPath.AddLineTo(new CGPoint(1.79f, 13.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 13.22f));
            arrowsPath.AddLineTo(new CGPoint(0, 20.22f));
            arrowsPath.AddLineTo(new CGPoint(7f, 20.22f));
            arrowsPath.AddLineTo(new CGPoint(7f, 18.49f));
            arrowsPath.ClosePath();
            arrowsPath.MiterLimit = 4f;
            arrowsPath.UsesEvenOddFillRule = true;

            color.SetFill();
            arrowsPath.Fill();
            context.RestoreState();
        }

        /// <summary>
        /// Fills a speaker with a cross beside it; every subpath is added to a single path, so one
        /// Fill call paints the whole icon.
        /// </summary>
        public static void DrawVolumeMute(NSColor color, CGPoint origin, float scale = 1f)
        {
            // Get current drawing context
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // Translate and scale
            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM((nfloat)scale, (nfloat)scale);

            #region Speaker Path

            // Path drawing
            var speakerPath = new UIBezierPath();
            // Outer outline of the speaker cone: its narrow side spans y 17..31 at x 10.55 and its
            // wide side spans y 5.69..42.3 at x 28.28.
            speakerPath.MoveTo(new CGPoint(10.55f, 31f));
            speakerPath.AddLineTo(new CGPoint(28.28f, 42.3f));
            speakerPath.AddLineTo(new CGPoint(28.28f, 5.69f));
            speakerPath.AddLineTo(new CGPoint(10.55f, 17f));
            speakerPath.AddLineTo(new CGPoint(10.55f, 31f));
            speakerPath.ClosePath();
            // Inner outline of the cone, inset about 3.5 units and traced in the opposite turning
            // direction to the outer one, so under either fill rule the space between the two
            // outlines is painted and the inside is left hollow.
            speakerPath.MoveTo(new CGPoint(14.09f, 18.93f));
            speakerPath.AddLineTo(new CGPoint(24.75f, 12.13f));
            speakerPath.AddLineTo(new CGPoint(24.75f, 35.86f));
            speakerPath.AddLineTo(new CGPoint(14.09f, 29.06f));
            speakerPath.AddLineTo(new CGPoint(14.09f, 18.94f));
            speakerPath.AddLineTo(new CGPoint(14.09f, 18.93f));
            speakerPath.ClosePath();
            // Speaker body: a rectangle from x 4 to 7.54 and y 17 to 31, separated from the cone's
            // narrow side at x 10.55 by a 3.01-unit gap.
            speakerPath.MoveTo(new CGPoint(4, 17));
            speakerPath.AddLineTo(new CGPoint(7.54f, 17));
            speakerPath.AddLineTo(new CGPoint(7.54f, 31));
            speakerPath.AddLineTo(new CGPoint(4, 31));
            speakerPath.AddLineTo(new CGPoint(4, 17));
            speakerPath.ClosePath();

            #endregion

            #region Cancel Path

            // Cross drawn as a single 12-point outline centred on (40.62,24). Each arm is a
            // 2-unit-wide diagonal band, and the shape reaches 6 units from the centre along x and
            // y, covering x 34.62..46.62 and y 18..30.
            speakerPath.MoveTo(new CGPoint(46.62f, 20f));
            speakerPath.AddLineTo(new CGPoint(44.62f, 18f));
            speakerPath.AddLineTo(new CGPoint(40.62f, 22f));
            speakerPath.AddLineTo(new CGPoint(36.62f, 18f));
            speakerPath.AddLineTo(new CGPoint(34.62f, 20f));
            speakerPath.AddLineTo(new CGPoint(38.62f, 24f));
            speakerPath.AddLineTo(new CGPoint(34.62f, 28f));
            speakerPath.AddLineTo(new CGPoint(36.62f, 30f));
            speakerPath.AddLineTo(new CGPoint(40.62f, 26f));
            speakerPath.AddLineTo(new CGPoint(44.62f, 30f));
            speakerPath.AddLineTo(new CGPoint(46.62f, 28f));
            speakerPath.AddLineTo(new CGPoint(42.62f, 24f));
            speakerPath.AddLineTo(new CGPoint(46.62f, 20f));
            speakerPath.ClosePath();
            speakerPath.MiterLimit = 4f;

            // The fill and restore come after both regions, so the speaker and the cross are
            // painted together in one color.
            color.SetFill();
            speakerPath.Fill();
            context.RestoreState();

            #endregion
        }

        /// <summary>
        /// Fills a speaker with one sound wave using three separate paths. Each path is filled as
        /// soon as it is built, and the saved state is restored only after the last one.
        /// </summary>
        public static void DrawVolumeLow(NSColor color, CGPoint origin, float scale = 1f)
        {
            // Get current drawing context
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // Translate and scale
            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM((nfloat)scale, (nfloat)scale);

            #region Speaker Path

            // Same hollow cone as in DrawVolumeMute, moved 4 units along +x so that the wave fits
            // to its right within the same height.
            var speakerPath = new UIBezierPath();
            speakerPath.MoveTo(new CGPoint(14.55f, 31f));
            speakerPath.AddLineTo(new CGPoint(32.28f, 42.3f));
            speakerPath.AddLineTo(new CGPoint(32.28f, 5.69f));
            speakerPath.AddLineTo(new CGPoint(14.55f, 17f));
            speakerPath.AddLineTo(new CGPoint(14.55f, 31f));
            speakerPath.ClosePath();
            speakerPath.MoveTo(new CGPoint(18.09f, 18.93f));
            speakerPath.AddLineTo(new CGPoint(28.75f, 12.13f));
            speakerPath.AddLineTo(new CGPoint(28.75f, 35.86f));
            speakerPath.AddLineTo(new CGPoint(18.09f, 29.06f));
            speakerPath.AddLineTo(new CGPoint(18.09f, 18.94f));
            speakerPath.AddLineTo(new CGPoint(18.09f, 18.93f));
            speakerPath.ClosePath();
            speakerPath.MiterLimit = 4f;

            color.SetFill();
            speakerPath.Fill();
            #endregion

            #region Rectangle Path

            // Speaker body as a rectangle spanning x 7.97..11.52 and y 17..31, leaving a 3.03-unit
            // gap before the cone at x 14.55, close to the spacing used in the mute icon.
            var rectanglePath = UIBezierPath.FromRect(new CGRect(7.97f, 17f, 3.55f, 14f));

            color.SetFill();
            rectanglePath.Fill();

            #endregion

            #region Path Path

            // Sound wave: a closed crescent. The curve with control points at x 40.65 and 41.38
            // forms the inner edge and the curve with control points near 43.74 and 44.46 forms
            // the outer edge. Short straight joins at about y 18.1 and y 29.84 connect the two
            // edges, and both arcs lie near y 24, level with the cone's centre.
            var path = new UIBezierPath();
            path.MoveTo(new CGPoint(40.51f, 18.1f));
            path.AddLineTo(new CGPoint(38.51f, 20.1f));
            path.AddLineTo(new CGPoint(38.51f, 20.1f));
            path.AddCurveToPoint(new CGPoint(40.15f, 26.2f), new CGPoint(40.65f, 21.33f), new CGPoint(41.38f, 24.06f));
            path.AddCurveToPoint(new CGPoint(38.51f, 27.83f), new CGPoint(39.76f, 26.87f), new CGPoint(39.19f, 27.44f));
            path.AddLineTo(new CGPoint(40.51f, 29.83f));
            path.AddLineTo(new CGPoint(40.49f, 29.85f));
            path.AddCurveToPoint(new CGPoint(42.1f, 19.69f), new CGPoint(43.74f, 27.49f), new CGPoint(44.46f, 22.94f));
            path.AddCurveToPoint(new CGPoint(40.49f, 18.08f), new CGPoint(41.65f, 19.07f), new CGPoint(41.1f, 18.53f));
            path.AddLineTo(new CGPoint(40.51f, 18.1f));
            path.ClosePath();
            path.MiterLimit = 4f;

            color.SetFill();
            path.Fill();

            #endregion

            // Undoes the translate, scale and fill color for all three fills at once; it must stay
            // after the last Fill, or the wave would be drawn without the transform.
            context.RestoreState();
        }

        #endregion
    }
}
