/*
 * Draws a fixed icon made of a rounded background, a filled circle and a row of letter shapes into
 * the current graphics context, at whatever size the caller's rectangle calls for. DrawDiscover
 * first builds every shape as a vector path in a 40 by 24 design space. It then fetches the
 * current context, saves its state, and passes the context, the target rectangle, the aspectScale
 * flag and all nine paths to ScaleTo before anything is filled. Next it fills the paths back to
 * front with three solid colors and restores the context, so the caller's transform and fill color
 * are unchanged afterwards. No state is kept between calls, and every path is rebuilt on each
 * call.
 */
namespace ElneTia.Mac.ViewElements {
    public static partial class Icons {
        /// <summary>
        /// Must run while a drawing context is current, because the paths are filled through
        /// GetCurrentContext. This method never reads rect or aspectScale itself; it only forwards
        /// them to ScaleTo, so how the 40 by 24 design maps onto rect is decided there.
        /// </summary>
        public static void DrawDiscover(CoreGraphics.CGRect rect, bool aspectScale = true) {
            // Rounded rectangle covering the whole 40 by 24 design space with corner radius 2. Its
            // size sets the coordinate space that every hard-coded point below is written in, so
            // resizing it without moving the other shapes would shift them against the background.
            // It is a UIBezierPath, yet it goes into the NSBezierPath array passed to ScaleTo, so
            // this type is accepted wherever an NSBezierPath is expected.
            ElneTia.Mac.PaintCode.Base.UIBezierPath backgroundPath = ElneTia.Mac.PaintCode.Base.UIBezierPath.FromRoundedRect(new CoreGraphics.CGRect(0f, 0f, 40f, 24f), (System.nfloat)2f);
            // Closed outline of the circle, made of Bezier curves around a center near (21, 12).
            // It spans x 18.02 to 23.98 and y 9.02 to 14.97, so its middle lines up with the
            // vertical center of the 24-unit-high background (24 / 2 = 12).
            AppKit.NSBezierPath circlePath = new AppKit.NSBezierPath();
            circlePath.MoveTo(new CoreGraphics.CGPoint(23.97f, 11.98f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(23.12f, 9.88f), new CoreGraphics.CGPoint(23.98f, 11.22f), new CoreGraphics.CGPoint(23.69f, 10.46f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(21.01f, 9.03f), new CoreGraphics.CGPoint(22.54f, 9.31f), new CoreGraphics.CGPoint(21.77f, 9.02f));
            // Very short curve from x 21.01 to 21 at y 9.03 whose control points sit on its own
            // ends, so it draws as a tiny straight step before the arc heads toward x 18.02.
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(21f, 9.03f), new CoreGraphics.CGPoint(21.01f, 9.03f), new CoreGraphics.CGPoint(21f, 9.03f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(18.02f, 12f), new CoreGraphics.CGPoint(19.34f, 9.03f), new CoreGraphics.CGPoint(18.02f, 10.34f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(21f, 14.97f), new CoreGraphics.CGPoint(18.02f, 13.64f), new CoreGraphics.CGPoint(19.36f, 14.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(23.97f, 12f), new CoreGraphics.CGPoint(22.66f, 14.97f), new CoreGraphics.CGPoint(23.97f, 13.66f));
            // Returns from y 12 to the MoveTo point (23.97, 11.98), so the ClosePath that follows
            // joins two points that already coincide.
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(circlePath, new CoreGraphics.CGPoint(23.97f, 11.98f), new CoreGraphics.CGPoint(23.97f, 11.99f), new CoreGraphics.CGPoint(23.97f, 11.99f));
            circlePath.ClosePath();
            // Letter C as one closed contour that runs along both the outer and inner edge of the
            // stroke, so it needs no hole subpath. It sits in x 13.11 to 17.51, just left of the
            // circle's left edge at 18.02, so the two shapes never overlap.
            AppKit.NSBezierPath letterCPath = new AppKit.NSBezierPath();
            letterCPath.MoveTo(new CoreGraphics.CGPoint(17.47f, 13.26f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(16.17f, 13.89f), new CoreGraphics.CGPoint(17.03f, 13.7f), new CoreGraphics.CGPoint(16.62f, 13.88f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(14.31f, 11.94f), new CoreGraphics.CGPoint(15.1f, 13.88f), new CoreGraphics.CGPoint(14.31f, 13.08f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(14.87f, 10.5f), new CoreGraphics.CGPoint(14.31f, 11.37f), new CoreGraphics.CGPoint(14.52f, 10.9f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterCPath, new CoreGraphics.CGPoint(14.87f, 10.5f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(16.08f, 10f), new CoreGraphics.CGPoint(15.19f, 10.2f), new CoreGraphics.CGPoint(15.6f, 10f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(17.45f, 10.63f), new CoreGraphics.CGPoint(16.59f, 10f), new CoreGraphics.CGPoint(17f, 10.17f));
            // Straight drop at the right end of the C, from y 10.63 to 9.31, forms one cut face of
            // the letter's opening; the later AddLineTo back to (17.47, 13.26) forms the other
            // face.
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterCPath, new CoreGraphics.CGPoint(17.45f, 9.31f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(16.08f, 8.97f), new CoreGraphics.CGPoint(17f, 9.08f), new CoreGraphics.CGPoint(16.59f, 8.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(14.14f, 9.78f), new CoreGraphics.CGPoint(15.35f, 9.02f), new CoreGraphics.CGPoint(14.67f, 9.31f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterCPath, new CoreGraphics.CGPoint(14.14f, 9.78f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(13.72f, 10.23f), new CoreGraphics.CGPoint(13.99f, 9.91f), new CoreGraphics.CGPoint(13.84f, 10.06f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(13.11f, 12f), new CoreGraphics.CGPoint(13.34f, 10.73f), new CoreGraphics.CGPoint(13.11f, 11.34f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(16.08f, 14.92f), new CoreGraphics.CGPoint(13.11f, 13.66f), new CoreGraphics.CGPoint(14.42f, 14.92f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(16.1f, 14.92f), new CoreGraphics.CGPoint(16.09f, 14.92f), new CoreGraphics.CGPoint(16.1f, 14.92f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(16.14f, 14.92f), new CoreGraphics.CGPoint(16.11f, 14.92f), new CoreGraphics.CGPoint(16.13f, 14.92f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(17.51f, 14.57f), new CoreGraphics.CGPoint(16.59f, 14.92f), new CoreGraphics.CGPoint(17f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterCPath, new CoreGraphics.CGPoint(17.47f, 13.26f));
            // Tiny curve near (17.47, 13.3) and the line after it bring the contour back to the
            // point of the previous AddLineTo before ClosePath.
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterCPath, new CoreGraphics.CGPoint(17.47f, 13.31f), new CoreGraphics.CGPoint(17.45f, 13.28f), new CoreGraphics.CGPoint(17.49f, 13.3f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterCPath, new CoreGraphics.CGPoint(17.47f, 13.26f));
            letterCPath.ClosePath();
            // V made only of straight lines. From (27.73, 9.79) the outline goes to the inner
            // point (26.43, 12.97), out to the left foot at y 9.2, across to the tip at y 14.97,
            // then to the right foot and back. Each arm is about 1.2 units wide at the feet (24.95
            // - 23.74 = 1.21).
            AppKit.NSBezierPath letterVPath = new AppKit.NSBezierPath();
            letterVPath.MoveTo(new CoreGraphics.CGPoint(27.73f, 9.79f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(27.73f, 9.79f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(26.43f, 12.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(24.95f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(23.74f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(26.09f, 14.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(26.72f, 14.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(29.18f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(27.98f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterVPath, new CoreGraphics.CGPoint(27.73f, 9.79f));
            letterVPath.ClosePath();
            // E outline with its stem between x 29.64 and 30.78 and three arms reaching x 32.73 to
            // 32.78, at y 13.89 to 14.8, 11.37 to 12.34 and 9.2 to 10.17. Some vertices lie on the
            // same straight edge and add no corner.
            AppKit.NSBezierPath letterEPath = new AppKit.NSBezierPath();
            letterEPath.MoveTo(new CoreGraphics.CGPoint(29.64f, 11.71f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(29.64f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.73f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.78f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.78f, 13.89f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(31.81f, 13.89f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(30.78f, 13.89f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(30.78f, 12.86f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(30.78f, 12.34f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.73f, 12.34f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.73f, 11.37f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(30.78f, 11.37f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(30.78f, 10.17f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.78f, 10.17f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(32.78f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(29.64f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterEPath, new CoreGraphics.CGPoint(29.64f, 11.71f));
            letterEPath.ClosePath();
            // D built from two subpaths. The outer loop runs left along y 9.2, up the stem and
            // round the bowl back to the start. The inner counter, started after ClosePath, runs
            // the opposite way, so under NSBezierPath's default nonzero winding rule the counter
            // stays unfilled; reversing either loop would fill it in.
            AppKit.NSBezierPath letterDPath = new AppKit.NSBezierPath();
            letterDPath.MoveTo(new CoreGraphics.CGPoint(3.78f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterDPath, new CoreGraphics.CGPoint(2.18f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterDPath, new CoreGraphics.CGPoint(2.18f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterDPath, new CoreGraphics.CGPoint(3.78f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(5.78f, 14.17f), new CoreGraphics.CGPoint(4.64f, 14.8f), new CoreGraphics.CGPoint(5.27f, 14.57f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(6.81f, 12f), new CoreGraphics.CGPoint(6.41f, 13.66f), new CoreGraphics.CGPoint(6.81f, 12.86f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(3.78f, 9.2f), new CoreGraphics.CGPoint(6.81f, 10.34f), new CoreGraphics.CGPoint(5.61f, 9.2f));
            letterDPath.ClosePath();
            // MoveTo starts a second subpath in the same path object, so one Fill call paints both
            // loops and their winding directions interact.
            letterDPath.MoveTo(new CoreGraphics.CGPoint(5.1f, 13.43f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(3.61f, 13.89f), new CoreGraphics.CGPoint(4.75f, 13.72f), new CoreGraphics.CGPoint(4.3f, 13.89f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterDPath, new CoreGraphics.CGPoint(3.27f, 13.89f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterDPath, new CoreGraphics.CGPoint(3.27f, 10.17f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterDPath, new CoreGraphics.CGPoint(3.55f, 10.17f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(5.04f, 10.63f), new CoreGraphics.CGPoint(4.24f, 10.17f), new CoreGraphics.CGPoint(4.7f, 10.28f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(5.67f, 12f), new CoreGraphics.CGPoint(5.44f, 10.97f), new CoreGraphics.CGPoint(5.67f, 11.49f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterDPath, new CoreGraphics.CGPoint(5.1f, 13.43f), new CoreGraphics.CGPoint(5.73f, 12.51f), new CoreGraphics.CGPoint(5.5f, 13.09f));
            letterDPath.ClosePath();
            ElneTia.Mac.PaintCode.Base.UIBezierPath letterIPath = ElneTia.Mac.PaintCode.Base.UIBezierPath.FromRect(new CoreGraphics.CGRect(7.33f, 9.2f, 1.09f, 5.61f));
            // S as one closed contour of curves plus two short straight cuts at the stroke ends,
            // spanning x 8.87 to 12.76.
            AppKit.NSBezierPath letterSPath = new AppKit.NSBezierPath();
            letterSPath.MoveTo(new CoreGraphics.CGPoint(11.16f, 11.37f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(10.3f, 10.68f), new CoreGraphics.CGPoint(10.47f, 11.14f), new CoreGraphics.CGPoint(10.3f, 10.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(11.1f, 10.06f), new CoreGraphics.CGPoint(10.3f, 10.34f), new CoreGraphics.CGPoint(10.65f, 10.06f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(12.02f, 10.51f), new CoreGraphics.CGPoint(11.45f, 10.06f), new CoreGraphics.CGPoint(11.73f, 10.17f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterSPath, new CoreGraphics.CGPoint(12.59f, 9.77f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(10.93f, 9.14f), new CoreGraphics.CGPoint(12.13f, 9.37f), new CoreGraphics.CGPoint(11.56f, 9.14f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(9.16f, 10.74f), new CoreGraphics.CGPoint(9.96f, 9.14f), new CoreGraphics.CGPoint(9.16f, 9.83f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(10.53f, 12.29f), new CoreGraphics.CGPoint(9.16f, 11.54f), new CoreGraphics.CGPoint(9.5f, 11.89f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(11.28f, 12.63f), new CoreGraphics.CGPoint(10.99f, 12.46f), new CoreGraphics.CGPoint(11.16f, 12.51f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(11.62f, 13.2f), new CoreGraphics.CGPoint(11.5f, 12.74f), new CoreGraphics.CGPoint(11.62f, 12.97f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(10.76f, 14f), new CoreGraphics.CGPoint(11.62f, 13.66f), new CoreGraphics.CGPoint(11.28f, 14f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(9.56f, 13.26f), new CoreGraphics.CGPoint(10.25f, 14f), new CoreGraphics.CGPoint(9.79f, 13.72f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterSPath, new CoreGraphics.CGPoint(8.87f, 13.94f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(10.82f, 15.03f), new CoreGraphics.CGPoint(9.39f, 14.69f), new CoreGraphics.CGPoint(10.02f, 15.03f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(12.76f, 13.2f), new CoreGraphics.CGPoint(11.96f, 15.03f), new CoreGraphics.CGPoint(12.76f, 14.29f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterSPath, new CoreGraphics.CGPoint(11.16f, 11.37f), new CoreGraphics.CGPoint(12.76f, 12.23f), new CoreGraphics.CGPoint(12.42f, 11.83f));
            letterSPath.ClosePath();
            // R follows the same two-subpath scheme as the D. The outer outline includes the leg
            // ending at (37.64, 14.8), and the inner bowl counter starting at (34.96, 11.77) is
            // wound the opposite way so it stays unfilled.
            AppKit.NSBezierPath letterRPath = new AppKit.NSBezierPath();
            letterRPath.MoveTo(new CoreGraphics.CGPoint(35.87f, 12.46f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterRPath, new CoreGraphics.CGPoint(37.19f, 10.86f), new CoreGraphics.CGPoint(36.73f, 12.29f), new CoreGraphics.CGPoint(37.19f, 11.71f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterRPath, new CoreGraphics.CGPoint(35.18f, 9.2f), new CoreGraphics.CGPoint(37.19f, 9.83f), new CoreGraphics.CGPoint(36.44f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(33.53f, 9.2f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(33.53f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(34.61f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(34.61f, 12.57f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(34.78f, 12.57f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(36.33f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(37.64f, 14.8f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(35.87f, 12.46f));
            letterRPath.ClosePath();
            // Second subpath of the R: the counter inside the bowl, between x 34.61 and 36.04 and
            // y 10.06 and 11.77.
            letterRPath.MoveTo(new CoreGraphics.CGPoint(34.96f, 11.77f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(34.61f, 11.77f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(34.61f, 10.06f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddLineTo(letterRPath, new CoreGraphics.CGPoint(34.96f, 10.06f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterRPath, new CoreGraphics.CGPoint(36.04f, 10.91f), new CoreGraphics.CGPoint(35.64f, 10.06f), new CoreGraphics.CGPoint(36.04f, 10.34f));
            ElneTia.Mac.PaintCode.Extensions.NSBezierPathExtensions.AddCurveToPoint(letterRPath, new CoreGraphics.CGPoint(34.96f, 11.77f), new CoreGraphics.CGPoint(36.04f, 11.49f), new CoreGraphics.CGPoint(35.64f, 11.77f));
            letterRPath.ClosePath();
            // The context is fetched only now, after every path is built, because building paths
            // needs no context. If no context is current and this yields null, the SaveState call
            // below throws.
            CoreGraphics.CGContext context = ElneTia.Mac.PaintCode.Base.UIGraphics.GetCurrentContext();
            // Saved before ScaleTo, so whatever ScaleTo applies to the context, along with the
            // fill colors set below, is undone by the matching RestoreState at the end.
            context.SaveState();
            // Runs before any Fill, so whatever it applies reaches all nine shapes alike. A new
            // shape added to the drawing but left out of this array would not receive whatever
            // this call applies to the passed paths.
            ScaleTo(context, rect, aspectScale, false, new AppKit.NSBezierPath[]{backgroundPath, circlePath, letterCPath, letterVPath, letterEPath, letterDPath, letterIPath, letterSPath, letterRPath});
            // Color components are fractions from 0 to 1, so 0.933 is about 238 of 255 per
            // channel, a light gray for the background.
            ElneTia.Mac.PaintCode.Base.UIColor.FromRGBA((System.nfloat)0.933f, (System.nfloat)0.933f, (System.nfloat)0.933f, 1f).SetFill();
            // The background is filled first because each Fill paints over earlier ones; filling
            // it later would cover the circle and letters.
            backgroundPath.Fill();
            // Orange fill, about 230, 119 and 47 out of 255, used only for the circle.
            ElneTia.Mac.PaintCode.Base.UIColor.FromRGBA((System.nfloat)0.902f, (System.nfloat)0.467f, (System.nfloat)0.184f, 1f).SetFill();
            circlePath.Fill();
            // Dark gray (0.2, about 51 of 255) is set once and kept for all seven letter fills
            // that follow, since the fill color stays in effect until it is set again.
            ElneTia.Mac.PaintCode.Base.UIColor.FromRGBA((System.nfloat)0.2f, (System.nfloat)0.2f, (System.nfloat)0.2f, 1f).SetFill();
            letterCPath.Fill();
            letterVPath.Fill();
            letterEPath.Fill();
            // A single Fill covers both subpaths of the D, which is how its counter comes out as a
            // hole rather than a separate shape.
            letterDPath.Fill();
            letterIPath.Fill();
            letterSPath.Fill();
            letterRPath.Fill();
            // Restores the transform and fill color saved above, so the caller's context is left
            // as it was before the call.
            context.RestoreState();
        }
    }
}
