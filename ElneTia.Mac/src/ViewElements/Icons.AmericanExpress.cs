/*
 * Draws a card-shaped icon: a light grey rounded rectangle with two blue glyph outlines filled
 * over it, fitted into a rectangle the caller supplies. All geometry uses a fixed 40-by-24 unit
 * design space. The method builds the card path and two multi-subpath outlines, saves the current
 * context, hands all three paths with the target rectangle to ScaleTo, fills them back to front,
 * and restores the context. It keeps no state between calls, because every path is rebuilt on each
 * invocation.
 */
using AppKit;
using Foundation;
using ObjCRuntime;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
using CoreGraphics;

namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		#region Credit Card

		#region American Express

		/// <summary>
		/// Draws the icon into whatever context UIGraphics.GetCurrentContext returns, so it must be
		/// called while a drawing context is current. rect and aspectScale are forwarded unchanged
		/// to ScaleTo, and false is passed as that call's fourth argument. Every coordinate below
		/// is in the 40-by-24 design space: the card path spans it fully with a 2-unit corner
		/// radius, which is 1/20 of the width. The background and foreground outlines stay inside
		/// it, with x from 0 to 39.93 and y from 4.5 to 19.51.
		/// </summary>
		public static void DrawAmericanExpress (CGRect rect, bool aspectScale = true)
		{
			//// Rectangle Drawing
			var rectanglePath = UIBezierPath.FromRoundedRect(new CGRect(0, 0, 40, 24), 2);

			// Holds the lower band of glyphs as nine closed subpaths in one path, so a single Fill
			// call paints them all. Eight small shapes come first and one large enclosing outline
			// comes last. The order of subpaths inside one path does not change the filled area,
			// but each subpath's point direction does. Together with the path's winding rule, that
			// direction decides whether a nested shape shows as a gap or as solid, so reversing
			// the point order of any subpath can change the result.
			var sketch3Background = new NSBezierPath ();
			// A small triangle 1.51 units wide (2.04 to 3.55) and 1.86 tall (6.22 to 8.08). It
			// sits inside the region traced from 44, within that region's slanted opening between
			// x 2 and 3.64.
			sketch3Background.MoveTo (new CGPoint (3.55f, 8.08f));
			sketch3Background.AddLineTo (new CGPoint (2.79f, 6.22f));
			sketch3Background.AddLineTo (new CGPoint (2.04f, 8.08f));
			sketch3Background.AddLineTo (new CGPoint (3.55f, 8.08f));
			sketch3Background.ClosePath ();
			// A small rounded region from x 18.36 to 20.48 and y 6.4 to 7.43. It lies entirely
			// inside the outline that starts at 81, which spans x 17.25 to 21.7 and y 5.42 to
			// 10.09.
			sketch3Background.MoveTo (new CGPoint (20.26f, 7.34f));
			sketch3Background.AddCurveToPoint (new CGPoint (19.71f, 7.43f), new CGPoint (20.1f, 7.43f), new CGPoint (19.92f, 7.43f));
			sketch3Background.AddLineTo (new CGPoint (18.36f, 7.43f));
			sketch3Background.AddLineTo (new CGPoint (18.36f, 6.4f));
			sketch3Background.AddLineTo (new CGPoint (19.73f, 6.4f));
			sketch3Background.AddCurveToPoint (new CGPoint (20.25f, 6.48f), new CGPoint (19.92f, 6.4f), new CGPoint (20.12f, 6.41f));
			sketch3Background.AddCurveToPoint (new CGPoint (20.48f, 6.89f), new CGPoint (20.39f, 6.55f), new CGPoint (20.48f, 6.69f));
			sketch3Background.AddCurveToPoint (new CGPoint (20.26f, 7.34f), new CGPoint (20.48f, 7.1f), new CGPoint (20.4f, 7.26f));
			sketch3Background.AddLineTo (new CGPoint (20.26f, 7.34f));
			sketch3Background.ClosePath ();
			// The same triangle as the one at 23, moved right by about 26.3 units: 29.86 − 3.55 =
			// 26.31, 29.09 − 2.79 = 26.30 and 28.33 − 2.04 = 26.29, with identical y values. It
			// nests inside the region from 106 the way the first triangle nests inside the region
			// from 44.
			sketch3Background.MoveTo (new CGPoint (29.86f, 8.08f));
			sketch3Background.AddLineTo (new CGPoint (29.09f, 6.22f));
			sketch3Background.AddLineTo (new CGPoint (28.33f, 8.08f));
			sketch3Background.AddLineTo (new CGPoint (29.86f, 8.08f));
			// Repeats the previous point, so this segment has zero length and adds no area. The
			// filled triangle is the same as the one at 23.
			sketch3Background.AddLineTo (new CGPoint (29.86f, 8.08f));
			sketch3Background.ClosePath ();
			// A region from x 0.01 to 11.96 whose top and bottom edges sit at y 5.42 and 10.09,
			// which makes it 4.67 units tall. Most other lower-band shapes share this height.
			sketch3Background.MoveTo (new CGPoint (10.82f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (10.82f, 6.44f));
			sketch3Background.AddLineTo (new CGPoint (9.21f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (8.24f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (6.63f, 6.43f));
			sketch3Background.AddLineTo (new CGPoint (6.63f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (4.38f, 10.09f));
			// Together with the next point, this cuts a horizontal step at y 9.05 that is 2.3
			// units wide (3.95 − 1.65). The same 2.3-unit step recurs in the region from 106, at x
			// 27.93 to 30.23.
			sketch3Background.AddLineTo (new CGPoint (3.95f, 9.05f));
			sketch3Background.AddLineTo (new CGPoint (1.65f, 9.05f));
			sketch3Background.AddLineTo (new CGPoint (1.22f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (0.01f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (2f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (3.64f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (5.53f, 9.84f));
			sketch3Background.AddLineTo (new CGPoint (5.53f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (7.33f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (8.78f, 8.59f));
			sketch3Background.AddLineTo (new CGPoint (10.12f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (11.96f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (11.96f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (10.82f, 10.09f));
			sketch3Background.ClosePath ();
			// A comb shape from x 12.79 to 16.49 and y 5.42 to 10.09. Three horizontal bars hang
			// off a vertical spine 1.1 units wide (13.89 − 12.79). The foreground subpath at 291
			// repeats this outline almost exactly.
			sketch3Background.MoveTo (new CGPoint (16.49f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (12.79f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (12.79f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (16.49f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (16.49f, 6.4f));
			sketch3Background.AddLineTo (new CGPoint (13.89f, 6.4f));
			sketch3Background.AddLineTo (new CGPoint (13.89f, 7.24f));
			sketch3Background.AddLineTo (new CGPoint (16.42f, 7.24f));
			sketch3Background.AddLineTo (new CGPoint (16.42f, 8.19f));
			sketch3Background.AddLineTo (new CGPoint (13.89f, 8.19f));
			sketch3Background.AddLineTo (new CGPoint (13.89f, 9.13f));
			sketch3Background.AddLineTo (new CGPoint (16.49f, 9.13f));
			sketch3Background.AddLineTo (new CGPoint (16.49f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (16.49f, 10.09f));
			sketch3Background.ClosePath ();
			// A region from x 17.25 to 21.7 built of lines and curves that encloses the small
			// region from 28. The foreground pair at 273 and 263 repeats both shapes, shifted by
			// about (5.37, 8.51).
			sketch3Background.MoveTo (new CGPoint (21.7f, 6.68f));
			sketch3Background.AddCurveToPoint (new CGPoint (20.92f, 7.92f), new CGPoint (21.7f, 7.43f), new CGPoint (21.21f, 7.81f));
			sketch3Background.AddCurveToPoint (new CGPoint (21.47f, 8.32f), new CGPoint (21.17f, 8.02f), new CGPoint (21.37f, 8.18f));
			sketch3Background.AddCurveToPoint (new CGPoint (21.65f, 9.17f), new CGPoint (21.63f, 8.55f), new CGPoint (21.65f, 8.76f));
			sketch3Background.AddLineTo (new CGPoint (21.65f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (20.54f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (20.53f, 9.5f));
			sketch3Background.AddCurveToPoint (new CGPoint (20.36f, 8.59f), new CGPoint (20.53f, 9.22f), new CGPoint (20.56f, 8.82f));
			sketch3Background.AddCurveToPoint (new CGPoint (19.55f, 8.39f), new CGPoint (20.2f, 8.43f), new CGPoint (19.95f, 8.39f));
			sketch3Background.AddLineTo (new CGPoint (18.36f, 8.39f));
			sketch3Background.AddLineTo (new CGPoint (18.36f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (17.25f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (17.25f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (19.8f, 5.42f));
			sketch3Background.AddCurveToPoint (new CGPoint (21.14f, 5.65f), new CGPoint (20.37f, 5.42f), new CGPoint (20.79f, 5.44f));
			sketch3Background.AddCurveToPoint (new CGPoint (21.7f, 6.68f), new CGPoint (21.49f, 5.86f), new CGPoint (21.7f, 6.16f));
			sketch3Background.AddLineTo (new CGPoint (21.7f, 6.68f));
			sketch3Background.ClosePath ();
			// A plain bar from x 22.35 to 23.48, so 1.13 units wide, and 4.67 units tall, spanning
			// the same y range as its neighbours.
			sketch3Background.MoveTo (new CGPoint (23.48f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (22.35f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (22.35f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (23.48f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (23.48f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (23.48f, 10.09f));
			sketch3Background.ClosePath ();
			// The widest inner region, from x 24.02 to 36.59. The curves added at 115 to 118 round
			// its left end between y 5.42 and 10.09. It encloses the triangle from 38.
			sketch3Background.MoveTo (new CGPoint (36.59f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (35.02f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (32.92f, 6.59f));
			sketch3Background.AddLineTo (new CGPoint (32.92f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (30.66f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (30.23f, 9.05f));
			sketch3Background.AddLineTo (new CGPoint (27.93f, 9.05f));
			sketch3Background.AddLineTo (new CGPoint (27.51f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (26.22f, 10.09f));
			// These four curves swing from (26.22, 10.09) out to x 24.02 and back to (26.3, 5.42),
			// forming the rounded left side. The curves at 122 to 125 trace a smaller inner arc
			// that keeps the stroke about 1.1 units thick.
			sketch3Background.AddCurveToPoint (new CGPoint (24.61f, 9.57f), new CGPoint (25.68f, 10.09f), new CGPoint (25f, 9.97f));
			sketch3Background.AddCurveToPoint (new CGPoint (24.02f, 7.79f), new CGPoint (24.22f, 9.18f), new CGPoint (24.02f, 8.64f));
			sketch3Background.AddCurveToPoint (new CGPoint (24.62f, 5.97f), new CGPoint (24.02f, 7.1f), new CGPoint (24.14f, 6.47f));
			sketch3Background.AddCurveToPoint (new CGPoint (26.3f, 5.42f), new CGPoint (24.97f, 5.6f), new CGPoint (25.54f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (27.37f, 5.42f));
			sketch3Background.AddLineTo (new CGPoint (27.37f, 6.42f));
			sketch3Background.AddLineTo (new CGPoint (26.32f, 6.42f));
			sketch3Background.AddCurveToPoint (new CGPoint (25.47f, 6.7f), new CGPoint (25.92f, 6.42f), new CGPoint (25.69f, 6.49f));
			sketch3Background.AddCurveToPoint (new CGPoint (25.15f, 7.76f), new CGPoint (25.28f, 6.9f), new CGPoint (25.15f, 7.27f));
			sketch3Background.AddCurveToPoint (new CGPoint (25.45f, 8.85f), new CGPoint (25.15f, 8.26f), new CGPoint (25.25f, 8.62f));
			sketch3Background.AddCurveToPoint (new CGPoint (26.23f, 9.09f), new CGPoint (25.63f, 9.04f), new CGPoint (25.94f, 9.09f));
			sketch3Background.AddLineTo (new CGPoint (26.72f, 9.09f));
			sketch3Background.AddLineTo (new CGPoint (28.29f, 5.43f));
			sketch3Background.AddLineTo (new CGPoint (29.95f, 5.43f));
			sketch3Background.AddLineTo (new CGPoint (31.82f, 9.84f));
			sketch3Background.AddLineTo (new CGPoint (31.82f, 5.43f));
			sketch3Background.AddLineTo (new CGPoint (33.51f, 5.43f));
			sketch3Background.AddLineTo (new CGPoint (35.45f, 8.67f));
			sketch3Background.AddLineTo (new CGPoint (35.45f, 5.43f));
			sketch3Background.AddLineTo (new CGPoint (36.59f, 5.43f));
			sketch3Background.AddLineTo (new CGPoint (36.59f, 10.09f));
			sketch3Background.AddLineTo (new CGPoint (36.59f, 10.09f));
			sketch3Background.ClosePath ();
			// The enclosing outline for the lower band, spanning x 0 to 37.58 and y 4.5 to 11.01,
			// so it is 6.51 units tall. The inner shapes sit 0.92 units inside it at top and
			// bottom: 5.42 − 4.5 = 0.92 and 11.01 − 10.09 = 0.92. Its edge steps in and out at
			// several x positions around those shapes.
			sketch3Background.MoveTo (new CGPoint (1.89f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (2.32f, 9.97f));
			sketch3Background.AddLineTo (new CGPoint (3.27f, 9.97f));
			sketch3Background.AddLineTo (new CGPoint (3.7f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (7.42f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (7.42f, 10.21f));
			sketch3Background.AddLineTo (new CGPoint (7.76f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (9.69f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (10.02f, 10.2f));
			sketch3Background.AddLineTo (new CGPoint (10.02f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (19.28f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (19.27f, 9.31f));
			sketch3Background.AddLineTo (new CGPoint (19.45f, 9.31f));
			sketch3Background.AddCurveToPoint (new CGPoint (19.61f, 9.53f), new CGPoint (19.58f, 9.31f), new CGPoint (19.61f, 9.32f));
			sketch3Background.AddLineTo (new CGPoint (19.61f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (24.4f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (24.4f, 10.61f));
			sketch3Background.AddCurveToPoint (new CGPoint (26.18f, 11.01f), new CGPoint (24.79f, 10.82f), new CGPoint (25.39f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (28.19f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (28.62f, 9.97f));
			sketch3Background.AddLineTo (new CGPoint (29.58f, 9.97f));
			sketch3Background.AddLineTo (new CGPoint (30f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (33.88f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (33.88f, 10.02f));
			sketch3Background.AddLineTo (new CGPoint (34.47f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (37.58f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (37.58f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (34.5f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (34.5f, 5.27f));
			sketch3Background.AddLineTo (new CGPoint (34.07f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (30.91f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (30.91f, 5.27f));
			sketch3Background.AddLineTo (new CGPoint (30.51f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (26.25f, 4.5f));
			sketch3Background.AddCurveToPoint (new CGPoint (24.4f, 4.88f), new CGPoint (25.54f, 4.5f), new CGPoint (24.91f, 4.6f));
			sketch3Background.AddLineTo (new CGPoint (24.4f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (21.46f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (21.46f, 4.88f));
			sketch3Background.AddCurveToPoint (new CGPoint (20.21f, 4.5f), new CGPoint (21.13f, 4.59f), new CGPoint (20.69f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (9.45f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (8.73f, 6.18f));
			sketch3Background.AddLineTo (new CGPoint (7.99f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (4.6f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (4.6f, 5.27f));
			sketch3Background.AddLineTo (new CGPoint (4.23f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (1.34f, 4.5f));
			sketch3Background.AddLineTo (new CGPoint (0f, 7.59f));
			sketch3Background.AddLineTo (new CGPoint (0f, 11.01f));
			sketch3Background.AddLineTo (new CGPoint (1.89f, 11.01f));
			sketch3Background.ClosePath ();

			// Holds the upper band as ten closed subpaths, with the enclosing outline first and
			// the smaller shapes after it. It is filled with the same colour as the background
			// path. The nesting rules described for the background path apply here too: reversing
			// any subpath's direction can turn a gap into a solid area or the reverse.
			var sketch3Foreground = new NSBezierPath ();
			// The enclosing outline for the upper band, spanning x 8.5 to 39.93 and y 13 to 19.51.
			// That is 6.51 units tall, the same height as the lower outline at 138. Its right side
			// indents between y 13.93 and 18.09 instead of running straight down x 39.93.
			sketch3Foreground.MoveTo (new CGPoint (39.93f, 18.09f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (38.5f, 18.59f), new CGPoint (39.64f, 18.43f), new CGPoint (39.15f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (36.37f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (36.37f, 17.59f));
			sketch3Foreground.AddLineTo (new CGPoint (38.49f, 17.59f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (38.94f, 17.48f), new CGPoint (38.7f, 17.59f), new CGPoint (38.85f, 17.57f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (39.07f, 17.17f), new CGPoint (39.02f, 17.41f), new CGPoint (39.07f, 17.3f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (38.93f, 16.87f), new CGPoint (39.07f, 17.04f), new CGPoint (39.02f, 16.93f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (38.55f, 16.76f), new CGPoint (38.85f, 16.79f), new CGPoint (38.74f, 16.76f));
			// This curve and the next trace the indented right edge of the outline. They run
			// parallel to the subpath from 240, offset about 4.31 units in x: 36.21 − 31.9 = 4.31.
			sketch3Foreground.AddCurveToPoint (new CGPoint (36.21f, 15.32f), new CGPoint (37.51f, 16.73f), new CGPoint (36.21f, 16.79f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (37.8f, 13.93f), new CGPoint (36.21f, 14.64f), new CGPoint (36.64f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (39.93f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (39.93f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (37.95f, 13f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (36.57f, 13.38f), new CGPoint (37.34f, 13f), new CGPoint (36.89f, 13.15f));
			sketch3Foreground.AddLineTo (new CGPoint (36.57f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (33.55f, 13f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (32.23f, 13.38f), new CGPoint (33.06f, 13f), new CGPoint (32.49f, 13.12f));
			sketch3Foreground.AddLineTo (new CGPoint (32.23f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (26.82f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (26.82f, 13.38f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (25.33f, 13f), new CGPoint (26.39f, 13.07f), new CGPoint (25.67f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (21.77f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (21.77f, 13.38f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (20.21f, 13f), new CGPoint (21.43f, 13.05f), new CGPoint (20.67f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (16.22f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (15.31f, 14f));
			sketch3Foreground.AddLineTo (new CGPoint (14.46f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (8.5f, 13f));
			sketch3Foreground.AddLineTo (new CGPoint (8.5f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (14.35f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (15.29f, 18.5f));
			sketch3Foreground.AddLineTo (new CGPoint (16.17f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (19.77f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (19.77f, 17.98f));
			sketch3Foreground.AddLineTo (new CGPoint (20.13f, 17.98f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (21.67f, 17.75f), new CGPoint (20.61f, 17.99f), new CGPoint (21.17f, 17.97f));
			sketch3Foreground.AddLineTo (new CGPoint (21.67f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (24.64f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (24.64f, 17.81f));
			sketch3Foreground.AddLineTo (new CGPoint (24.78f, 17.81f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (24.98f, 18.01f), new CGPoint (24.97f, 17.81f), new CGPoint (24.98f, 17.82f));
			sketch3Foreground.AddLineTo (new CGPoint (24.98f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (34.01f, 19.51f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (35.52f, 19.09f), new CGPoint (34.58f, 19.51f), new CGPoint (35.18f, 19.36f));
			sketch3Foreground.AddLineTo (new CGPoint (35.52f, 19.51f));
			sketch3Foreground.AddLineTo (new CGPoint (38.38f, 19.51f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (39.93f, 19.24f), new CGPoint (38.94f, 19.51f), new CGPoint (39.49f, 19.43f));
			sketch3Foreground.AddLineTo (new CGPoint (39.93f, 18.09f));
			sketch3Foreground.ClosePath ();
			// A curved region from x 31.9 to 35.92 and y 13.93 to 18.59. Its lower half, from 243
			// on, has the same shape as the outline's indented right edge, shifted about 4.31
			// units left.
			sketch3Foreground.MoveTo (new CGPoint (35.59f, 16.13f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (35.92f, 17.12f), new CGPoint (35.81f, 16.36f), new CGPoint (35.92f, 16.64f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (34.19f, 18.59f), new CGPoint (35.92f, 18.13f), new CGPoint (35.3f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (32.03f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (32.03f, 17.59f));
			sketch3Foreground.AddLineTo (new CGPoint (34.18f, 17.59f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (34.63f, 17.48f), new CGPoint (34.39f, 17.59f), new CGPoint (34.54f, 17.57f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (34.76f, 17.17f), new CGPoint (34.7f, 17.41f), new CGPoint (34.76f, 17.3f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (34.62f, 16.87f), new CGPoint (34.76f, 17.04f), new CGPoint (34.7f, 16.93f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (34.23f, 16.76f), new CGPoint (34.54f, 16.79f), new CGPoint (34.42f, 16.76f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (31.9f, 15.32f), new CGPoint (33.2f, 16.73f), new CGPoint (31.9f, 16.79f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (33.48f, 13.93f), new CGPoint (31.9f, 14.64f), new CGPoint (32.32f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (35.7f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (35.7f, 14.92f));
			sketch3Foreground.AddLineTo (new CGPoint (33.67f, 14.92f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (33.23f, 15.01f), new CGPoint (33.47f, 14.92f), new CGPoint (33.34f, 14.93f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (33.06f, 15.34f), new CGPoint (33.11f, 15.08f), new CGPoint (33.06f, 15.19f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (33.3f, 15.69f), new CGPoint (33.06f, 15.52f), new CGPoint (33.17f, 15.64f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (33.73f, 15.74f), new CGPoint (33.42f, 15.73f), new CGPoint (33.55f, 15.74f));
			sketch3Foreground.AddLineTo (new CGPoint (34.33f, 15.76f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (35.59f, 16.13f), new CGPoint (34.93f, 15.77f), new CGPoint (35.34f, 15.88f));
			sketch3Foreground.AddLineTo (new CGPoint (35.59f, 16.13f));
			sketch3Foreground.ClosePath ();
			// A small rounded region from x 23.73 to 25.85 and y 14.89 to 15.94, nested inside the
			// region from 273. It matches the background shape at 28 moved by about (5.36, 8.51):
			// for example, 20.26 + 5.36 = 25.62 and 7.34 + 8.51 = 15.85.
			sketch3Foreground.MoveTo (new CGPoint (25.62f, 15.85f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (25.07f, 15.94f), new CGPoint (25.47f, 15.93f), new CGPoint (25.29f, 15.94f));
			sketch3Foreground.AddLineTo (new CGPoint (23.73f, 15.94f));
			sketch3Foreground.AddLineTo (new CGPoint (23.73f, 14.89f));
			sketch3Foreground.AddLineTo (new CGPoint (25.09f, 14.89f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (25.62f, 14.98f), new CGPoint (25.29f, 14.89f), new CGPoint (25.49f, 14.9f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (25.85f, 15.4f), new CGPoint (25.76f, 15.05f), new CGPoint (25.85f, 15.2f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (25.62f, 15.85f), new CGPoint (25.85f, 15.6f), new CGPoint (25.76f, 15.76f));
			sketch3Foreground.AddLineTo (new CGPoint (25.62f, 15.85f));
			sketch3Foreground.ClosePath ();
			// A region from x 22.62 to 27.07 and y 13.93 to 18.59, matching the background outline
			// at 81 moved by (5.37, 8.51). For example, its corner (22.62, 13.93) corresponds to
			// (17.25, 5.42), and 17.25 + 5.37 = 22.62.
			sketch3Foreground.MoveTo (new CGPoint (26.29f, 16.43f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (26.83f, 16.82f), new CGPoint (26.53f, 16.52f), new CGPoint (26.73f, 16.68f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (27.01f, 17.67f), new CGPoint (26.98f, 17.05f), new CGPoint (27.01f, 17.26f));
			sketch3Foreground.AddLineTo (new CGPoint (27.01f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (25.9f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (25.9f, 18.01f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (25.72f, 17.1f), new CGPoint (25.9f, 17.73f), new CGPoint (25.93f, 17.31f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (24.91f, 16.89f), new CGPoint (25.56f, 16.93f), new CGPoint (25.32f, 16.89f));
			sketch3Foreground.AddLineTo (new CGPoint (23.73f, 16.89f));
			sketch3Foreground.AddLineTo (new CGPoint (23.73f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (22.62f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (22.62f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (25.17f, 13.93f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (26.5f, 14.15f), new CGPoint (25.73f, 13.93f), new CGPoint (26.14f, 13.95f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (27.07f, 15.18f), new CGPoint (26.85f, 14.36f), new CGPoint (27.07f, 14.65f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (26.29f, 16.43f), new CGPoint (27.07f, 15.93f), new CGPoint (26.58f, 16.31f));
			sketch3Foreground.AddLineTo (new CGPoint (26.29f, 16.43f));
			sketch3Foreground.ClosePath ();
			// The comb shape from 66 moved right by 14.89 (12.79 → 27.68) and up by 8.51 (5.42 →
			// 13.93). It keeps the 1.1-unit spine (28.78 − 27.68). Its bar edges sit 0.01 units
			// apart at 299 to 300 (17.62 vs 17.63), so that segment is not quite horizontal.
			sketch3Foreground.MoveTo (new CGPoint (27.68f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (31.37f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (31.37f, 14.89f));
			sketch3Foreground.AddLineTo (new CGPoint (28.78f, 14.89f));
			sketch3Foreground.AddLineTo (new CGPoint (28.78f, 15.74f));
			sketch3Foreground.AddLineTo (new CGPoint (31.31f, 15.74f));
			sketch3Foreground.AddLineTo (new CGPoint (31.31f, 16.69f));
			sketch3Foreground.AddLineTo (new CGPoint (28.78f, 16.69f));
			sketch3Foreground.AddLineTo (new CGPoint (28.78f, 17.62f));
			sketch3Foreground.AddLineTo (new CGPoint (31.37f, 17.63f));
			sketch3Foreground.AddLineTo (new CGPoint (31.37f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (27.68f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (27.68f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (27.68f, 13.93f));
			sketch3Foreground.ClosePath ();
			// A small rounded region from x 18.8 to 20.92 and y 14.89 to 16.08, nested inside the
			// large region from 332.
			sketch3Foreground.MoveTo (new CGPoint (20.23f, 16.08f));
			sketch3Foreground.AddLineTo (new CGPoint (18.8f, 16.08f));
			sketch3Foreground.AddLineTo (new CGPoint (18.8f, 14.89f));
			sketch3Foreground.AddLineTo (new CGPoint (20.24f, 14.89f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (20.92f, 15.47f), new CGPoint (20.64f, 14.89f), new CGPoint (20.92f, 15.06f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (20.23f, 16.08f), new CGPoint (20.92f, 15.87f), new CGPoint (20.65f, 16.08f));
			sketch3Foreground.AddLineTo (new CGPoint (20.23f, 16.08f));
			sketch3Foreground.ClosePath ();
			// A triangle 1.7 units wide (16 to 17.7) with its vertical side from y 14.43 to 18.17.
			// It also lies inside the region from 332; the repeated point at 318 adds only a
			// zero-length segment.
			sketch3Foreground.MoveTo (new CGPoint (17.7f, 18.17f));
			sketch3Foreground.AddLineTo (new CGPoint (16f, 16.27f));
			sketch3Foreground.AddLineTo (new CGPoint (17.7f, 14.43f));
			sketch3Foreground.AddLineTo (new CGPoint (17.7f, 18.17f));
			sketch3Foreground.AddLineTo (new CGPoint (17.7f, 18.17f));
			sketch3Foreground.ClosePath ();
			// A comb-like region from x 10.6 to 14.58 whose right side comes to a point at (14.58,
			// 16.25). Like 306 and 314, it sits within the region from 332.
			sketch3Foreground.MoveTo (new CGPoint (13.32f, 17.62f));
			sketch3Foreground.AddLineTo (new CGPoint (10.6f, 17.62f));
			sketch3Foreground.AddLineTo (new CGPoint (10.6f, 16.69f));
			sketch3Foreground.AddLineTo (new CGPoint (13.03f, 16.69f));
			sketch3Foreground.AddLineTo (new CGPoint (13.03f, 15.74f));
			sketch3Foreground.AddLineTo (new CGPoint (10.6f, 15.74f));
			sketch3Foreground.AddLineTo (new CGPoint (10.6f, 14.89f));
			sketch3Foreground.AddLineTo (new CGPoint (13.37f, 14.89f));
			sketch3Foreground.AddLineTo (new CGPoint (14.58f, 16.25f));
			sketch3Foreground.AddLineTo (new CGPoint (13.32f, 17.62f));
			sketch3Foreground.AddLineTo (new CGPoint (13.32f, 17.62f));
			sketch3Foreground.ClosePath ();
			// A large region from x 9.5 to 22.1 and y 13.93 to 18.59 that encloses the shapes from
			// 306, 314 and 320. The notches at 337 and 342 dip to x 15.29 and 15.3 between the two
			// halves.
			sketch3Foreground.MoveTo (new CGPoint (22.1f, 15.47f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (20.18f, 17.03f), new CGPoint (22.1f, 16.76f), new CGPoint (21.14f, 17.03f));
			sketch3Foreground.AddLineTo (new CGPoint (18.8f, 17.03f));
			sketch3Foreground.AddLineTo (new CGPoint (18.8f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (16.65f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (15.29f, 17.05f));
			sketch3Foreground.AddLineTo (new CGPoint (13.88f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (9.5f, 18.59f));
			sketch3Foreground.AddLineTo (new CGPoint (9.5f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (13.94f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (15.3f, 15.46f));
			sketch3Foreground.AddLineTo (new CGPoint (16.71f, 13.93f));
			sketch3Foreground.AddLineTo (new CGPoint (20.24f, 13.93f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (22.1f, 15.47f), new CGPoint (21.12f, 13.93f), new CGPoint (22.1f, 14.17f));
			sketch3Foreground.ClosePath ();
			// A region touching the design space's right edge at x 39.93, from y 14.92 to 16.25,
			// inside the indented part of the outline from 190. Its curves mirror those at 255 to
			// 258 in the subpath from 240, shifted right.
			sketch3Foreground.MoveTo (new CGPoint (39.93f, 14.92f));
			sketch3Foreground.AddLineTo (new CGPoint (39.93f, 16.25f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (39.82f, 16.13f), new CGPoint (39.9f, 16.21f), new CGPoint (39.87f, 16.17f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (38.57f, 15.76f), new CGPoint (39.58f, 15.88f), new CGPoint (39.17f, 15.77f));
			sketch3Foreground.AddLineTo (new CGPoint (37.97f, 15.74f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (37.55f, 15.69f), new CGPoint (37.79f, 15.74f), new CGPoint (37.66f, 15.73f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (37.3f, 15.34f), new CGPoint (37.4f, 15.64f), new CGPoint (37.3f, 15.52f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (37.46f, 15.01f), new CGPoint (37.3f, 15.19f), new CGPoint (37.35f, 15.08f));
			sketch3Foreground.AddCurveToPoint (new CGPoint (37.91f, 14.92f), new CGPoint (37.58f, 14.93f), new CGPoint (37.71f, 14.92f));
			sketch3Foreground.AddLineTo (new CGPoint (39.93f, 14.92f));
			sketch3Foreground.ClosePath ();

			//// Saving original CGContext State
			var sketch3Context = UIGraphics.GetCurrentContext ();
			// Saves the graphics state before ScaleTo runs, so whatever ScaleTo and the
			// fill-colour calls change in the context is undone by the RestoreState at 372. Those
			// two calls must stay paired: without the restore, the caller's later drawing would
			// inherit this icon's state.
			sketch3Context.SaveState ();

			//// Scale Drawing To Rectangle
			ScaleTo (sketch3Context, rect, aspectScale, false, new NSBezierPath[] { rectanglePath, sketch3Background, sketch3Foreground});

			//// Restoring Original CGContext State
			UIColor.FromRGBA (0.933f, 0.933f, 0.933f, 1.000f).SetFill ();
			// Fills the card first so that the blue outlines drawn afterwards paint over it. Its
			// fill colour has all three channels at 0.933, which is about 238 of 255, a light
			// grey.
			rectanglePath.Fill ();
			// Sets the second fill colour once for both glyph paths. Its channels are about 46,
			// 120 and 191 out of 255 (0.180, 0.471 and 0.749 × 255). This call must come after the
			// card fill, or the card would be painted blue too.
			UIColor.FromRGBA (0.180f, 0.471f, 0.749f, 1.000f).SetFill ();
			// The lower band fills before the upper one. The two bands occupy different y ranges
			// (4.5 to 11.01 and 13 to 19.51) and share one colour, so their order does not change
			// the image.
			sketch3Background.Fill ();
			sketch3Foreground.Fill ();
			// Restores the state saved at 361, removing the blue fill colour and any context
			// changes ScaleTo made.
			sketch3Context.RestoreState ();
		}
		#endregion

		#endregion
	}
}
