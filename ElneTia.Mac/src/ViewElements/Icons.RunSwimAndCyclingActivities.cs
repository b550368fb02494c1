/*
 * Builds three fixed vector outlines as NSBezierPath objects, one per public method. Each method
 * passes its outline, together with the caller's rect, color, center and aspectScale arguments
 * unchanged, to DrawPlannedActivityIcon, which does the drawing, colouring and placement. No state
 * is shared: every call allocates a new path from hard-coded points, so the methods can be called
 * in any order and nothing is cached between calls. The points are in each outline's own design
 * units, not the rect's units, so the outlines differ in size: the run outline reaches x 77 and y
 * 53, the swim outline x 101 and y 57, and the cycling outline about x 48.8 and y 29.9.
 */
using System.Diagnostics.Contracts;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Extensions;
using ElneTia.Mac.ViewElements;
namespace ElneTia.Mac.ViewElements
{
    public static partial class Icons
    {
        /// <summary>
        /// Assembles the run outline from two closed subpaths, an outer contour and a second
        /// contour that lies within its span, and hands it on. The inner contour covers x 7 to
        /// about 72.5 and y 6 to 48, and the outer covers 0 to 77 and about 0 to 53. Whether the
        /// inner one shows as a hole depends on the fill rule and on the winding direction of both
        /// contours, so reversing either contour's point order can change what is drawn.
        /// </summary>
        public static void DrawRunActivityIcon(CGRect rect, NSColor color = null, bool center = true, bool aspectScale = true)
        {
            // MiterLimit 4 caps how far a sharp corner's miter may extend, as a multiple of the
            // line width, before the join is bevelled; it affects stroked output only, not fills.
            var runningPath = new NSBezierPath { MiterLimit = 4 };
            
            // The outer contour starts here, and its last curve ends on this same point, so the
            // ClosePath that follows adds no visible edge.
            runningPath.MoveTo(new CGPoint(69, 36.21f));
            runningPath.AddLineTo(new CGPoint(63.5f, 34.34f));
            runningPath.AddLineTo(new CGPoint(42.5f, 6.86f));
            runningPath.AddLineTo(new CGPoint(40.66f, 8.73f));
            runningPath.CurveTo(new CGPoint(34.83f, 13.82f), new CGPoint(38.5f, 10.93f), new CGPoint(35.66f, 13.48f));
            runningPath.CurveTo(new CGPoint(30.17f, 14.5f), new CGPoint(32.5f, 14.84f), new CGPoint(30.33f, 14.5f));
            runningPath.CurveTo(new CGPoint(23.17f, 11.78f), new CGPoint(28.83f, 14.5f), new CGPoint(24.67f, 13.82f));
            runningPath.CurveTo(new CGPoint(22.67f, 8.9f), new CGPoint(22.67f, 11.27f), new CGPoint(22.5f, 10.59f));
            runningPath.CurveTo(new CGPoint(21.33f, 0.42f), new CGPoint(23.33f, 5.51f), new CGPoint(23.67f, 1.94f));
            // The first control point's y of -0.6 lies below the rest of the outline, but the
            // curve itself stays just above zero: at t = 0.3 its y works out to about 0.002. A
            // lower control value would pull the drawn edge below y = 0.
            runningPath.CurveTo(new CGPoint(16.17f, 1.6f), new CGPoint(19.5f, -0.6f), new CGPoint(17.5f, 0.42f));
            runningPath.AddLineTo(new CGPoint(5.83f, 13.14f));
            runningPath.CurveTo(new CGPoint(4.5f, 22.98f), new CGPoint(5.83f, 13.31f), new CGPoint(2.33f, 17.38f));
            runningPath.AddLineTo(new CGPoint(0, 28.74f));
            // From (0, 28.74) the edge runs straight up to (51.16, 53); y = 53 is the outline's
            // highest point and is shared by the flat top edge to (70.33, 53).
            runningPath.AddLineTo(new CGPoint(51.16f, 53f));
            runningPath.AddLineTo(new CGPoint(70.33f, 53f));
            runningPath.CurveTo(new CGPoint(77, 46.22f), new CGPoint(73, 53f), new CGPoint(76.5f, 51.3f));
            runningPath.CurveTo(new CGPoint(69, 36.21f), new CGPoint(77.16f, 40.28f), new CGPoint(71.83f, 36.89f));
            runningPath.ClosePath();
            // MoveTo starts a new contour here rather than continuing the first one, and this
            // contour's last curve lands back on (69.62, 48).
            runningPath.MoveTo(new CGPoint(69.62f, 48));
            runningPath.AddLineTo(new CGPoint(51.7f, 48));
            runningPath.AddLineTo(new CGPoint(7, 26.92f));
            runningPath.AddLineTo(new CGPoint(9.68f, 23.54f));
            runningPath.AddLineTo(new CGPoint(9.01f, 22.19f));
            runningPath.CurveTo(new CGPoint(9.18f, 16.29f), new CGPoint(7.17f, 18.82f), new CGPoint(9.01f, 16.46f));
            runningPath.AddLineTo(new CGPoint(18.38f, 6f));
            runningPath.CurveTo(new CGPoint(18.22f, 7.86f), new CGPoint(18.38f, 6.51f), new CGPoint(18.22f, 7.18f));
            runningPath.CurveTo(new CGPoint(19.56f, 14.6f), new CGPoint(17.71f, 10.55f), new CGPoint(18.22f, 12.58f));
            runningPath.CurveTo(new CGPoint(29.94f, 18.82f), new CGPoint(22.91f, 18.65f), new CGPoint(29.43f, 18.82f));
            runningPath.CurveTo(new CGPoint(36.8f, 17.64f), new CGPoint(30.1f, 18.82f), new CGPoint(33.29f, 18.99f));
            runningPath.CurveTo(new CGPoint(42.49f, 13.42f), new CGPoint(38.48f, 16.96f), new CGPoint(40.82f, 14.94f));
            // These eight points cut two matching slots into the inner contour. Each slot's sides
            // go by (-6.2, +4.72) and come back by (+6.2, -4.72), and the second slot sits about
            // (4.02, 5.74) beyond the first. Moving a single point breaks the parallel sides.
            runningPath.AddLineTo(new CGPoint(45.34f, 17.3f));
            runningPath.AddLineTo(new CGPoint(39.14f, 22.02f));
            runningPath.AddLineTo(new CGPoint(41.99f, 25.57f));
            runningPath.AddLineTo(new CGPoint(48.19f, 20.84f));
            runningPath.AddLineTo(new CGPoint(49.36f, 23.04f));
            runningPath.AddLineTo(new CGPoint(43.16f, 27.76f));
            runningPath.AddLineTo(new CGPoint(46.01f, 31.3f));
            runningPath.AddLineTo(new CGPoint(52.2f, 26.58f));
            // After the slots the edge heads to (67.94, 40.41), and the two curves that follow
            // round the right end back to the contour's start.
            runningPath.AddLineTo(new CGPoint(61.24f, 38.05f));
            runningPath.AddLineTo(new CGPoint(67.94f, 40.41f));
            runningPath.CurveTo(new CGPoint(71.96f, 45.47f), new CGPoint(68.11f, 40.41f), new CGPoint(72.46f, 41.76f));
            runningPath.CurveTo(new CGPoint(69.62f, 48), new CGPoint(71.62f, 47.49f), new CGPoint(70.45f, 48));
            runningPath.ClosePath();
            // The path is passed in design units; fitting it to rect, centring and aspect handling
            // are left to DrawPlannedActivityIcon through center and aspectScale, and a null color
            // is passed on as is.
            DrawPlannedActivityIcon(rect, color, center, aspectScale, runningPath);
        }


        /// <summary>
        /// Builds the swim outline as two closed bands of equal shape that never touch: the upper
        /// band spans y 37 to 57, the lower one y 0 to 20, and both run from x 0 to 101.
        /// </summary>
        public static void DrawSwimActivityIcon(CGRect rect, NSColor color = null, bool center = true, bool aspectScale = true)
        {
            var swimmingPath = new NSBezierPath { MiterLimit = 4 };
            // Upper band: the lower edge runs right to left, with points on y = 37 joined by
            // curves that rise to 49.59. The upper edge comes back left to right, with crests
            // reaching y 57 separated by short notches down to about y 48.4. The band starts and
            // ends at (89.22, 37).
            swimmingPath.MoveTo(new CGPoint(89.22f, 37f));
            swimmingPath.AddLineTo(new CGPoint(81.52f, 37));
            swimmingPath.CurveTo(new CGPoint(68.39f, 49.59f), new CGPoint(81.3f, 43.91f), new CGPoint(75.41f, 49.59f));
            swimmingPath.CurveTo(new CGPoint(55.26f, 37f), new CGPoint(61.37f, 49.59f), new CGPoint(55.48f, 43.91f));
            swimmingPath.AddLineTo(new CGPoint(47.56f, 37));
            swimmingPath.CurveTo(new CGPoint(34.42f, 49.59f), new CGPoint(47.33f, 43.91f), new CGPoint(41.44f, 49.59f));
            swimmingPath.CurveTo(new CGPoint(21.29f, 37f), new CGPoint(27.4f, 49.59f), new CGPoint(21.51f, 43.91f));
            swimmingPath.AddLineTo(new CGPoint(12.91f, 37));
            swimmingPath.CurveTo(new CGPoint(0, 49.59f), new CGPoint(12.68f, 43.91f), new CGPoint(7.25f, 49.35f));
            swimmingPath.AddLineTo(new CGPoint(0, 57));
            swimmingPath.CurveTo(new CGPoint(16.3f, 48.6f), new CGPoint(6.34f, 57f), new CGPoint(12.46f, 53.79f));
            // Each notch is a V only 0.46 wide, here from x 16.3 to 16.76 with its tip at 48.36.
            // The next two tips sit at x 50.5 and 84.47, 33.97 units apart each time.
            swimmingPath.AddLineTo(new CGPoint(16.53f, 48.36f));
            swimmingPath.AddLineTo(new CGPoint(16.76f, 48.6f));
            swimmingPath.CurveTo(new CGPoint(33.52f, 57f), new CGPoint(20.83f, 53.79f), new CGPoint(26.95f, 57f));
            swimmingPath.CurveTo(new CGPoint(50.27f, 48.6f), new CGPoint(40.31f, 57), new CGPoint(46.42f, 53.79f));
            swimmingPath.AddLineTo(new CGPoint(50.5f, 48.36f));
            swimmingPath.AddLineTo(new CGPoint(50.73f, 48.6f));
            swimmingPath.CurveTo(new CGPoint(67.48f, 57f), new CGPoint(54.8f, 53.79f), new CGPoint(60.92f, 57f));
            swimmingPath.CurveTo(new CGPoint(84.24f, 48.6f), new CGPoint(74.28f, 57), new CGPoint(80.39f, 53.79f));
            swimmingPath.AddLineTo(new CGPoint(84.47f, 48.36f));
            swimmingPath.AddLineTo(new CGPoint(84.7f, 48.6f));
            swimmingPath.CurveTo(new CGPoint(101, 57f), new CGPoint(88.54f, 53.79f), new CGPoint(94.66f, 57f));
            swimmingPath.AddLineTo(new CGPoint(101, 49.59f));
            swimmingPath.CurveTo(new CGPoint(89.22f, 37f), new CGPoint(94.89f, 49.59f), new CGPoint(89.22f, 44.16f));
            swimmingPath.ClosePath();
            // Lower band: every x matches the upper band, and every y is the upper band's value
            // minus 37, so 57 becomes 20, 49.59 becomes 12.59 and 48.36 becomes 11.36. A change to
            // one band needs the same change in the other to keep the two identical.
            swimmingPath.MoveTo(new CGPoint(89.22f, 0f));
            swimmingPath.AddLineTo(new CGPoint(81.52f, 0));
            swimmingPath.CurveTo(new CGPoint(68.39f, 12.59f), new CGPoint(81.3f, 6.91f), new CGPoint(75.41f, 12.59f));
            swimmingPath.CurveTo(new CGPoint(55.26f, 0), new CGPoint(61.37f, 12.59f), new CGPoint(55.48f, 6.91f));
            swimmingPath.AddLineTo(new CGPoint(47.56f, 0));
            swimmingPath.CurveTo(new CGPoint(34.42f, 12.59f), new CGPoint(47.33f, 6.91f), new CGPoint(41.44f, 12.59f));
            swimmingPath.CurveTo(new CGPoint(21.29f, 0), new CGPoint(27.4f, 12.59f), new CGPoint(21.51f, 6.91f));
            swimmingPath.AddLineTo(new CGPoint(12.91f, 0));
            swimmingPath.CurveTo(new CGPoint(0, 12.59f), new CGPoint(12.68f, 6.91f), new CGPoint(7.25f, 12.35f));
            swimmingPath.AddLineTo(new CGPoint(0, 20));
            swimmingPath.CurveTo(new CGPoint(16.3f, 11.6f), new CGPoint(6.34f, 20), new CGPoint(12.46f, 16.79f));
            swimmingPath.AddLineTo(new CGPoint(16.53f, 11.36f));
            swimmingPath.AddLineTo(new CGPoint(16.76f, 11.6f));
            swimmingPath.CurveTo(new CGPoint(33.52f, 20f), new CGPoint(20.83f, 16.79f), new CGPoint(26.95f, 20f));
            swimmingPath.CurveTo(new CGPoint(50.27f, 11.6f), new CGPoint(40.31f, 20), new CGPoint(46.42f, 16.79f));
            swimmingPath.AddLineTo(new CGPoint(50.5f, 11.36f));
            swimmingPath.AddLineTo(new CGPoint(50.73f, 11.6f));
            swimmingPath.CurveTo(new CGPoint(67.48f, 20f), new CGPoint(54.8f, 16.79f), new CGPoint(60.92f, 20f));
            swimmingPath.CurveTo(new CGPoint(84.24f, 11.6f), new CGPoint(74.28f, 20), new CGPoint(80.39f, 16.79f));
            swimmingPath.AddLineTo(new CGPoint(84.47f, 11.36f));
            swimmingPath.AddLineTo(new CGPoint(84.7f, 11.6f));
            swimmingPath.CurveTo(new CGPoint(101, 20f), new CGPoint(88.54f, 16.79f), new CGPoint(94.66f, 20f));
            swimmingPath.AddLineTo(new CGPoint(101, 12.59f));
            swimmingPath.CurveTo(new CGPoint(89.22f, 0f), new CGPoint(94.89f, 12.59f), new CGPoint(89.22f, 6.91f));
            swimmingPath.ClosePath();
            
            // Same hand-off as the run outline: the two-band path goes to DrawPlannedActivityIcon
            // in design units.
            DrawPlannedActivityIcon(rect, color, center, aspectScale, swimmingPath);
        }
        
        /// <summary>
        /// Builds the cycling outline from eight closed subpaths: one large outer contour followed
        /// by seven small ones, each begun with its own MoveTo and ended with ClosePath.
        /// </summary>
        public static void DrawCyclingActivityIcon(CGRect rect, NSColor color = null, bool center = true, bool aspectScale = true) {
            var cyclingPath = new NSBezierPath { MiterLimit = 4 };
            // The outer contour starts at (39.84, 11.42) and its last curve ends there, tracing
            // the whole silhouette in one pass.
            cyclingPath.MoveTo(new CGPoint(39.84f, 11.42f));
            cyclingPath.CurveTo(new CGPoint(36.73f, 11.86f), new CGPoint(38.79f, 11.38f), new CGPoint(37.73f, 11.53f));
            cyclingPath.AddLineTo(new CGPoint(33.4f, 5.37f));
            cyclingPath.AddLineTo(new CGPoint(33.48f, 4));
            cyclingPath.AddLineTo(new CGPoint(36.68f, 4.12f));
            cyclingPath.CurveTo(new CGPoint(38, 5.2f), new CGPoint(37.33f, 4.1f), new CGPoint(37.89f, 4.56f));
            cyclingPath.CurveTo(new CGPoint(37, 6.2f), new CGPoint(37.85f, 5.68f), new CGPoint(37.48f, 6.05f));
            cyclingPath.AddLineTo(new CGPoint(37, 9));
            cyclingPath.CurveTo(new CGPoint(41.11f, 5.16f), new CGPoint(39.17f, 9), new CGPoint(40.97f, 7.32f));
            cyclingPath.CurveTo(new CGPoint(37.29f, 1.03f), new CGPoint(41.12f, 2.99f), new CGPoint(39.45f, 1.19f));
            cyclingPath.AddLineTo(new CGPoint(37.29f, 1.08f));
            cyclingPath.AddLineTo(new CGPoint(30.79f, 0.84f));
            cyclingPath.AddLineTo(new CGPoint(30.63f, 4.84f));
            cyclingPath.AddLineTo(new CGPoint(18.74f, 4.41f));
            cyclingPath.AddLineTo(new CGPoint(18.03f, 2.41f));
            cyclingPath.AddLineTo(new CGPoint(20.22f, 2.49f));
            cyclingPath.AddLineTo(new CGPoint(20.29f, 0.49f));
            cyclingPath.AddLineTo(new CGPoint(12.29f, 0.2f));
            cyclingPath.AddLineTo(new CGPoint(12.22f, 2.2f));
            cyclingPath.AddLineTo(new CGPoint(14.83f, 2.3f));
            cyclingPath.AddLineTo(new CGPoint(16.23f, 5.44f));
            cyclingPath.AddLineTo(new CGPoint(13, 10.78f));
            cyclingPath.CurveTo(new CGPoint(9.89f, 10.15f), new CGPoint(12.01f, 10.39f), new CGPoint(10.96f, 10.17f));
            cyclingPath.CurveTo(new CGPoint(1.9f, 14.4f), new CGPoint(6.66f, 10.05f), new CGPoint(3.62f, 11.67f));
            cyclingPath.CurveTo(new CGPoint(1.5f, 23.45f), new CGPoint(0.17f, 17.14), new CGPoint(0.02f, 20.58f));
            cyclingPath.CurveTo(new CGPoint(0.45f, 27.2f), new CGPoint(0.44f, 24.39), new CGPoint(0.03f, 25.85f));
            cyclingPath.CurveTo(new CGPoint(3.44f, 29.7f), new CGPoint(0.87f, 28.55f), new CGPoint(2.04f, 29.53f));
            cyclingPath.CurveTo(new CGPoint(6.95f, 28), new CGPoint(4.85f, 29.87f), new CGPoint(6.22f, 29.21f));
            cyclingPath.CurveTo(new CGPoint(13.72f, 27.41f), new CGPoint(9.2f, 28.7f), new CGPoint(11.63f, 28.49f));
            cyclingPath.AddLineTo(new CGPoint(15.42f, 29.75f));
            cyclingPath.AddLineTo(new CGPoint(18.32f, 29.75f));
            cyclingPath.AddLineTo(new CGPoint(15.59f, 26.32f));
            cyclingPath.CurveTo(new CGPoint(18.52f, 21.42f), new CGPoint(17.09f, 25.06f), new CGPoint(18.12f, 23.34f));
            cyclingPath.AddLineTo(new CGPoint(25.35f, 21.67f));
            cyclingPath.AddLineTo(new CGPoint(32.18f, 9.31f));
            cyclingPath.AddLineTo(new CGPoint(34.18f, 13.2f));
            // The last four curves of the outer contour sweep around the right side, from (34.18,
            // 13.2) through (30.38, 20.2), (39.15, 29.63) and (48.59, 20.87), and back to the
            // start point.
            cyclingPath.CurveTo(new CGPoint(30.38f, 20.2f), new CGPoint(31.89f, 14.82f), new CGPoint(30.49f, 17.4f));
            cyclingPath.CurveTo(new CGPoint(39.15f, 29.63f), new CGPoint(30.2f, 25.22f), new CGPoint(34.13f, 29.44f));
            cyclingPath.CurveTo(new CGPoint(48.59f, 20.87f), new CGPoint(44.17f, 29.81f), new CGPoint(48.4f, 25.89f));
            cyclingPath.CurveTo(new CGPoint(39.84f, 11.42f), new CGPoint(48.78f, 15.84f), new CGPoint(44.86f, 11.62f));
            cyclingPath.ClosePath();
            // Small piece: a curve from (14, 15.06) to (15.79, 18.36), a straight edge to (12,
            // 18.22), then an explicit line back to the start, which leaves the ClosePath a
            // zero-length edge.
            cyclingPath.MoveTo(new CGPoint(14, 15.06f));
            cyclingPath.CurveTo(new CGPoint(15.79f, 18.36f), new CGPoint(15.07f, 15.82f), new CGPoint(15.73f, 17.04f));
            cyclingPath.AddLineTo(new CGPoint(12, 18.22f));
            cyclingPath.AddLineTo(new CGPoint(14, 15.06f));
            cyclingPath.ClosePath();
            // This piece lies within x 3.02 to 11.58 and y 12.92 to 23. Its last curve stops at
            // (9.83, 13), and the explicit line afterwards steps 0.04 across and 0.06 up to the
            // start point (9.87, 13.06) before closing.
            cyclingPath.MoveTo(new CGPoint(9.87f, 13.06f));
            cyclingPath.CurveTo(new CGPoint(11.58f, 13.39f), new CGPoint(10.45f, 13.09f), new CGPoint(11.03f, 13.2f));
            cyclingPath.AddLineTo(new CGPoint(10.58f, 15.06f));
            cyclingPath.AddLineTo(new CGPoint(5.71f, 23f));
            cyclingPath.CurveTo(new CGPoint(4.23f, 22.53f), new CGPoint(5.26f, 22.74f), new CGPoint(4.75f, 22.58f));
            cyclingPath.CurveTo(new CGPoint(4.19f, 16.09f), new CGPoint(3.03f, 20.56), new CGPoint(3.02f, 18.08f));
            cyclingPath.CurveTo(new CGPoint(9.83f, 13), new CGPoint(5.36f, 14.1f), new CGPoint(7.52f, 12.92));
            cyclingPath.AddLineTo(new CGPoint(9.87f, 13.06));
            cyclingPath.ClosePath();
            // The closing curve lands exactly on this start point, (9.37, 25.59), so ClosePath
            // adds no edge here.
            cyclingPath.MoveTo(new CGPoint(9.37f, 25.59f));
            cyclingPath.CurveTo(new CGPoint(7.63f, 25.27f), new CGPoint(8.78f, 25.57f), new CGPoint(8.19f, 25.46f));
            cyclingPath.AddLineTo(new CGPoint(9.63f, 21.89f));
            cyclingPath.AddLineTo(new CGPoint(12, 25.09f));
            cyclingPath.CurveTo(new CGPoint(9.37f, 25.59f), new CGPoint(11.17f, 25.45f), new CGPoint(10.27f, 25.62f));
            cyclingPath.ClosePath();
            // A triangle with one curved side: straight from (11.57, 21.2) to (15.64, 21.35),
            // curved to (13.87, 24.27), then straight back to the start.
            cyclingPath.MoveTo(new CGPoint(11.57f, 21.2f));
            cyclingPath.AddLineTo(new CGPoint(15.64f, 21.35f));
            cyclingPath.CurveTo(new CGPoint(13.87f, 24.27f), new CGPoint(15.3f, 22.45f), new CGPoint(14.69f, 23.46f));
            cyclingPath.AddLineTo(new CGPoint(11.57f, 21.2f));
            cyclingPath.ClosePath();
            // This piece's right edge, from (17.65, 8.88) to (22.26, 18.59), runs almost parallel
            // to the next piece's left edge, from (20.06, 7.51) to (24.63, 17.06). The two edges
            // stay about 3.1 units apart in x along their length.
            cyclingPath.MoveTo(new CGPoint(18.63f, 18.46f));
            cyclingPath.CurveTo(new CGPoint(15.46f, 12.46f), new CGPoint(18.53f, 16.09f), new CGPoint(17.36f, 13.88f));
            cyclingPath.AddLineTo(new CGPoint(17.65f, 8.88f));
            cyclingPath.AddLineTo(new CGPoint(22.26f, 18.59f));
            cyclingPath.AddLineTo(new CGPoint(18.63f, 18.46f));
            cyclingPath.ClosePath();
            // A straight-sided triangle with corners (24.63, 17.06), (20.06, 7.51) and (29.79,
            // 7.87).
            cyclingPath.MoveTo(new CGPoint(24.63f, 17.06f));
            cyclingPath.AddLineTo(new CGPoint(20.06f, 7.51f));
            cyclingPath.AddLineTo(new CGPoint(29.79f, 7.87f));
            cyclingPath.AddLineTo(new CGPoint(24.63f, 17.06f));
            cyclingPath.ClosePath();
            // Last piece, within x about 32.7 to 46.1 and y 14.2 to 26.9, the area swept by the
            // outer contour's last four curves. It begins at (39.26, 26.81), and its last curve
            // ends at (39.28, 26.81), so a 0.02 line returns to the start before closing.
            cyclingPath.MoveTo(new CGPoint(39.26f, 26.81f));
            cyclingPath.CurveTo(new CGPoint(33.53f, 22.57f), new CGPoint(36.66f, 26.73f), new CGPoint(34.37f, 25.04f));
            cyclingPath.CurveTo(new CGPoint(35.48f, 15.72f), new CGPoint(32.69f, 20.11f), new CGPoint(33.47f, 17.38));
            cyclingPath.AddLineTo(new CGPoint(38.22f, 21.17f));
            cyclingPath.CurveTo(new CGPoint(39.41f, 21.96f), new CGPoint(38.44f, 21.63f), new CGPoint(38.9f, 21.93f));
            cyclingPath.CurveTo(new CGPoint(40.42f, 21.58f), new CGPoint(39.78f, 21.97f), new CGPoint(40.15f, 21.84f));
            cyclingPath.CurveTo(new CGPoint(40.87f, 20.6f), new CGPoint(40.7f, 21.33f), new CGPoint(40.86f, 20.97f));
            cyclingPath.CurveTo(new CGPoint(40.7f, 19.92f), new CGPoint(40.87f, 20.36f), new CGPoint(40.81f, 20.13f));
            cyclingPath.AddLineTo(new CGPoint(38, 14.45f));
            cyclingPath.CurveTo(new CGPoint(39.71f, 14.25f), new CGPoint(38.56f, 14.3f), new CGPoint(39.13f, 14.24f));
            cyclingPath.CurveTo(new CGPoint(45.04f, 17.58f), new CGPoint(41.95f, 14.33f), new CGPoint(43.99f, 15.59f));
            cyclingPath.CurveTo(new CGPoint(44.83f, 23.86f), new CGPoint(46.1f, 19.56f), new CGPoint(46.01f, 21.95f));
            cyclingPath.CurveTo(new CGPoint(39.28f, 26.81), new CGPoint(43.64f, 25.76), new CGPoint(41.52f, 26.89f));
            cyclingPath.AddLineTo(new CGPoint(39.26f, 26.81f));
            cyclingPath.ClosePath();
            // Hands the eight-subpath outline on in design units, like the other two methods.
            DrawPlannedActivityIcon(rect, color, center, aspectScale, cyclingPath);
        }
    }
}
