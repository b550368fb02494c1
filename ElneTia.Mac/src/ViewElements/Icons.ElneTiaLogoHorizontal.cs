/*
 * Fills a fixed horizontal logo into the current graphics context, at an optional uniform scale,
 * using eight closed Bézier paths: four in a red fill and four in a near-white fill. The method
 * saves the context state and scales the coordinate system. It then builds each path from
 * hard-coded points and fills it at once, and finally restores the state so the caller's transform
 * and fill color come back as they were. Shapes with holes draw each hole as an inner subpath and
 * rely on the even-odd rule to leave it unpainted. No background is drawn, so the white shapes
 * show only against whatever the context already holds.
 */
using System;
using AppKit;
using CoreGraphics;

using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements {
	public static partial class Icons {
		#region Drawing Methods

		/// <summary>
		/// Draws at the origin of the current user space. At scale 1 the shapes span x from about 0
		/// to 187 and y from about 0.38 to 20, so the caller places the logo by translating the
		/// context first and sizes it with scale. For example, scale 2 gives a box of about 374 by
		/// 40 units and scale 0.5 about 93.5 by 10. A scale of 0 collapses everything to nothing,
		/// and a negative value mirrors the logo through the origin.
		/// </summary>
		public static void DrawElneTiaLogoHorizontal (float scale = 1) {
			//// General Declarations
			var context = UIGraphics.GetCurrentContext ();

			//// Color Declarations
			var elneTiaRed = UIColor.FromRGBA (0.890f, 0.114f, 0.102f, 1.000f);
			// Not pure white: times 255 the green and blue channels come to about 255 and 254.
			var elneTiaWhite = UIColor.FromRGBA (1.000f, 0.999f, 0.996f, 1.000f);

			// Saving before the scale lets the RestoreState at the end undo both the scaling and
			// every fill color set in between. Without this pair, a caller drawing afterwards
			// would keep the scaled transform and the last fill color.
			context.SaveState ();
			// Both axes get the same factor, so the 187 by 20 proportions hold at any size. Every
			// coordinate below is in these unscaled logo units.
			context.ScaleCTM ((nfloat) scale, (nfloat) scale);

			//// TR_Logo
			{
				//// Trainer
				{
					//// RThree
					var rThreePath = new UIBezierPath ();
					// First subpath: a small closed loop spanning x 21.48 to 28.1 and y 5.14 to
					// 9.65. It lies inside the outer outline that begins further down, so under
					// even-odd filling it stays unpainted as a hole.
					rThreePath.MoveTo (new CoreGraphics.CGPoint (21.48f, 9.65f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (22.27f, 5.14f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (25.53f, 5.14f));
					// The first argument is where the curve ends, since the next segment continues
					// from (28.1, 7.06). The other two points bend the curve, here pulling it out
					// to x 28.1 between y 5.14 and 9.65.
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (28.1f, 7.06f), new CoreGraphics.CGPoint (27.09f, 5.14f), new CoreGraphics.CGPoint (28.1f, 5.89f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (24.63f, 9.65f), new CoreGraphics.CGPoint (28.1f, 8.48f), new CoreGraphics.CGPoint (26.54f, 9.65f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (21.48f, 9.65f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (21.48f, 9.65f));
					// Closing here ends this loop, so the next MoveTo starts a separate subpath
					// within the same path.
					rThreePath.ClosePath ();
					// Second hole: a triangle with corners (43.41, 7.1), (44.49, 12.2) and (40.55,
					// 12.2). The outer outline also encloses it, so it is left empty.
					rThreePath.MoveTo (new CoreGraphics.CGPoint (43.41f, 7.1f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (44.49f, 12.2f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (40.55f, 12.2f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (43.41f, 7.1f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (43.41f, 7.1f));
					rThreePath.ClosePath ();
					// Outer outline of the shape. It starts at the top-right corner and runs left
					// along the top edge near y 0.38, around and along the bottom edge at y 20,
					// and back up the right side to this point.
					rThreePath.MoveTo (new CoreGraphics.CGPoint (59.83f, 0.73f));
					// Short curve pairs like these round the corners by about a quarter to a third
					// of a unit. Here the top-right corner is cut from (59.83, 0.73) to (59.54,
					// 0.38).
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (59.77f, 0.49f), new CoreGraphics.CGPoint (59.85f, 0.64f), new CoreGraphics.CGPoint (59.82f, 0.55f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (59.54f, 0.38f), new CoreGraphics.CGPoint (59.71f, 0.42f), new CoreGraphics.CGPoint (59.63f, 0.38f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (54.8f, 0.38f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (54.52f, 0.62f), new CoreGraphics.CGPoint (54.66f, 0.38f), new CoreGraphics.CGPoint (54.54f, 0.48f));
					// From the top edge the outline drops to (51.39, 18.29) and climbs back to
					// (47.04, 0.63). This cuts a V-shaped notch that stops 1.71 units above the
					// bottom edge at y 20, which runs unbroken beneath it.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (51.39f, 18.29f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (47.04f, 0.63f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (46.76f, 0.41f), new CoreGraphics.CGPoint (47.01f, 0.5f), new CoreGraphics.CGPoint (46.89f, 0.41f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (42.21f, 0.41f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (41.96f, 0.55f), new CoreGraphics.CGPoint (42.11f, 0.41f), new CoreGraphics.CGPoint (42.02f, 0.46f));
					// A second notch runs down to (31.45, 17.93) and back up to (28.83, 13.43).
					// The curves after it bulge right to x 33.48 around the first hole.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (31.45f, 17.93f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (28.83f, 13.43f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (33.48f, 6.38f), new CoreGraphics.CGPoint (31.71f, 12.03f), new CoreGraphics.CGPoint (33.48f, 9.35f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (25.98f, 0.38f), new CoreGraphics.CGPoint (33.48f, 2.68f), new CoreGraphics.CGPoint (30.6f, 0.38f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (18.01f, 0.38f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (17.97f, 0.39f), new CoreGraphics.CGPoint (18f, 0.38f), new CoreGraphics.CGPoint (17.98f, 0.39f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (17.93f, 0.38f), new CoreGraphics.CGPoint (17.96f, 0.39f), new CoreGraphics.CGPoint (17.94f, 0.38f));
					// Left end of the top edge. The outline then steps left and down to (0, 4.85),
					// the leftmost on-curve point of the logo.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (1.05f, 0.38f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (0.76f, 0.62f), new CoreGraphics.CGPoint (0.91f, 0.38f), new CoreGraphics.CGPoint (0.79f, 0.48f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (0f, 4.85f));
					// This control point has x −0.01, so the corner curve can dip a fraction of a
					// hundredth of a unit left of x 0.
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (0.07f, 5.09f), new CoreGraphics.CGPoint (-0.01f, 4.93f), new CoreGraphics.CGPoint (0.01f, 5.02f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (0.29f, 5.19f), new CoreGraphics.CGPoint (0.12f, 5.16f), new CoreGraphics.CGPoint (0.21f, 5.19f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (6f, 5.19f));
					// The stems lean. This edge runs from (6, 5.19) to (3.45, 19.66), moving 2.55
					// units left over 14.47 units down, a slope of about 0.176, or roughly 10
					// degrees. The next stem's edge (11.33 to 8.77 over the same drop) leans by
					// nearly the same amount.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (3.45f, 19.66f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (3.52f, 19.9f), new CoreGraphics.CGPoint (3.44f, 19.74f), new CoreGraphics.CGPoint (3.46f, 19.83f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (3.74f, 20f), new CoreGraphics.CGPoint (3.57f, 19.96f), new CoreGraphics.CGPoint (3.66f, 20f));
					// The stem's bottom edge runs from x 3.74 to 8.48, so this red stem is about
					// 4.74 units wide.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (8.48f, 20f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (8.77f, 19.76f), new CoreGraphics.CGPoint (8.62f, 20f), new CoreGraphics.CGPoint (8.74f, 19.9f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (11.33f, 5.19f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (16.92f, 5.19f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (14.36f, 19.66f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (14.43f, 19.9f), new CoreGraphics.CGPoint (14.35f, 19.74f), new CoreGraphics.CGPoint (14.37f, 19.83f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (14.65f, 20f), new CoreGraphics.CGPoint (14.48f, 19.96f), new CoreGraphics.CGPoint (14.56f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (19.39f, 20f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (19.68f, 19.76f), new CoreGraphics.CGPoint (19.53f, 20f), new CoreGraphics.CGPoint (19.65f, 19.9f));
					// The outline rises from the bottom to y 14.49, runs 2.72 units right and goes
					// back down to (26.37, 19.85). This leaves an opening in the bottom edge
					// between x 19.68 and 26.37 that reaches up to y 14.49.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (20.62f, 14.49f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (23.34f, 14.49f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (26.37f, 19.85f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (26.62f, 20f), new CoreGraphics.CGPoint (26.42f, 19.94f), new CoreGraphics.CGPoint (26.52f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (32.15f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (32.16f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (35.9f, 20f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (36.16f, 19.85f), new CoreGraphics.CGPoint (36.01f, 20f), new CoreGraphics.CGPoint (36.11f, 19.94f));
					// The bottom edge rises to y 16.73 between x 37.93 and 45.45. The triangular
					// hole above, whose lowest edge is at y 12.2, stays 4.53 units clear of it.
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (37.93f, 16.73f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (45.45f, 16.73f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (46.11f, 19.77f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (46.39f, 20f), new CoreGraphics.CGPoint (46.13f, 19.9f), new CoreGraphics.CGPoint (46.25f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (51.44f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (51.45f, 20f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (56.18f, 20f));
					rThreePath.AddCurveToPoint (new CoreGraphics.CGPoint (56.47f, 19.76f), new CoreGraphics.CGPoint (56.32f, 20f), new CoreGraphics.CGPoint (56.44f, 19.9f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (59.83f, 0.73f));
					rThreePath.AddLineTo (new CoreGraphics.CGPoint (59.83f, 0.73f));
					rThreePath.ClosePath ();
					// Even-odd filling turns the two inner loops into holes: a point inside either
					// loop is enclosed by two subpaths, an even count, and is skipped. Under the
					// nonzero rule the result would depend instead on the direction in which each
					// loop is traced.
					rThreePath.UsesEvenOddFillRule = true;

					// Setting the fill color just before each Fill means no shape depends on the
					// color left by the one before it. The color stays in the context state until
					// the final RestoreState.
					elneTiaRed.SetFill ();
					// One Fill paints all three subpaths of this path, the outer outline minus
					// both holes.
					rThreePath.Fill ();


					//// RFour
					var rFourPath = new UIBezierPath ();
					// Single-contour shape spanning x 57.94 to 79.4. Its left edge, from (61.3,
					// 0.62) down to (57.94, 19.66), runs parallel to the previous shape's right
					// edge about 1.47 units away: 61.3 against 59.83 at the top, 57.94 against
					// 56.47 at the bottom.
					rFourPath.MoveTo (new CoreGraphics.CGPoint (79.4f, 0.73f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (79.34f, 0.49f), new CoreGraphics.CGPoint (79.42f, 0.64f), new CoreGraphics.CGPoint (79.4f, 0.55f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (79.12f, 0.38f), new CoreGraphics.CGPoint (79.28f, 0.42f), new CoreGraphics.CGPoint (79.2f, 0.38f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (74.4f, 0.38f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (74.12f, 0.62f), new CoreGraphics.CGPoint (74.26f, 0.38f), new CoreGraphics.CGPoint (74.14f, 0.48f));
					// From (72.28, 10.9) the outline cuts diagonally up to (65.11, 0.51), and
					// later from (64.98, 9.91) diagonally down to (71.86, 19.87). These two
					// diagonals form the inner edges of the shape.
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (72.28f, 10.9f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (65.11f, 0.51f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (64.87f, 0.38f), new CoreGraphics.CGPoint (65.06f, 0.43f), new CoreGraphics.CGPoint (64.97f, 0.38f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (61.59f, 0.38f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (61.3f, 0.62f), new CoreGraphics.CGPoint (61.45f, 0.38f), new CoreGraphics.CGPoint (61.33f, 0.48f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (57.94f, 19.66f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (58f, 19.9f), new CoreGraphics.CGPoint (57.92f, 19.74f), new CoreGraphics.CGPoint (57.95f, 19.83f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (58.23f, 20f), new CoreGraphics.CGPoint (58.06f, 19.96f), new CoreGraphics.CGPoint (58.14f, 20f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (62.96f, 20f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (63.25f, 19.76f), new CoreGraphics.CGPoint (63.11f, 20f), new CoreGraphics.CGPoint (63.23f, 19.9f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (64.98f, 9.91f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (71.86f, 19.87f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (72.11f, 20f), new CoreGraphics.CGPoint (71.92f, 19.95f), new CoreGraphics.CGPoint (72.01f, 20f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (75.75f, 20f));
					rFourPath.AddCurveToPoint (new CoreGraphics.CGPoint (76.04f, 19.76f), new CoreGraphics.CGPoint (75.89f, 20f), new CoreGraphics.CGPoint (76.01f, 19.9f));
					rFourPath.AddLineTo (new CoreGraphics.CGPoint (79.4f, 0.73f));
					rFourPath.ClosePath ();
					// With one closed contour and no inner loop, even-odd gives the same filled
					// area as the default rule unless the outline crosses itself.
					rFourPath.UsesEvenOddFillRule = true;

					elneTiaRed.SetFill ();
					rFourPath.Fill ();


					//// AInAIn
					var aInAInPath = new UIBezierPath ();
					// Starts at an inner corner of the right side, which steps in and out. The
					// arms span y 0.38 to 5.08, 7.6 to 12.21 and 15.3 to 20. The two notches
					// between them reach in to about x 85 and x 84.
					aInAInPath.MoveTo (new CoreGraphics.CGPoint (92.94f, 15.3f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (83.62f, 15.3f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (84.2f, 12.21f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (92.43f, 12.21f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (92.72f, 11.97f), new CoreGraphics.CGPoint (92.57f, 12.21f), new CoreGraphics.CGPoint (92.69f, 12.11f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (93.42f, 7.94f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (93.35f, 7.7f), new CoreGraphics.CGPoint (93.43f, 7.86f), new CoreGraphics.CGPoint (93.41f, 7.77f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (93.13f, 7.6f), new CoreGraphics.CGPoint (93.3f, 7.64f), new CoreGraphics.CGPoint (93.22f, 7.6f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (85.01f, 7.6f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (85.42f, 5.08f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (94.85f, 5.08f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (95.13f, 4.84f), new CoreGraphics.CGPoint (94.99f, 5.08f), new CoreGraphics.CGPoint (95.11f, 4.98f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (95.86f, 0.73f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (95.8f, 0.49f), new CoreGraphics.CGPoint (95.88f, 0.64f), new CoreGraphics.CGPoint (95.86f, 0.55f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (95.58f, 0.38f), new CoreGraphics.CGPoint (95.74f, 0.42f), new CoreGraphics.CGPoint (95.66f, 0.38f));
					// The top edge runs left to 81.16, then the left edge goes down to (77.51,
					// 19.66). That edge keeps the same 1.47-unit gap to the previous shape's right
					// edge (80.87 against 79.4, 77.51 against 76.04).
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (81.16f, 0.38f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (80.87f, 0.62f), new CoreGraphics.CGPoint (81.02f, 0.38f), new CoreGraphics.CGPoint (80.9f, 0.48f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (77.51f, 19.66f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (77.57f, 19.9f), new CoreGraphics.CGPoint (77.49f, 19.74f), new CoreGraphics.CGPoint (77.52f, 19.83f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (77.8f, 20f), new CoreGraphics.CGPoint (77.63f, 19.96f), new CoreGraphics.CGPoint (77.71f, 20f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (92.21f, 20f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (92.5f, 19.76f), new CoreGraphics.CGPoint (92.35f, 20f), new CoreGraphics.CGPoint (92.47f, 19.9f));
					aInAInPath.AddLineTo (new CoreGraphics.CGPoint (93.23f, 15.64f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (93.16f, 15.41f), new CoreGraphics.CGPoint (93.24f, 15.56f), new CoreGraphics.CGPoint (93.22f, 15.47f));
					aInAInPath.AddCurveToPoint (new CoreGraphics.CGPoint (92.94f, 15.3f), new CoreGraphics.CGPoint (93.11f, 15.34f), new CoreGraphics.CGPoint (93.03f, 15.3f));
					aInAInPath.ClosePath ();
					aInAInPath.UsesEvenOddFillRule = true;

					elneTiaRed.SetFill ();
					aInAInPath.Fill ();


					//// ReOneAnAAn
					var reOneAnAAnPath = new UIBezierPath ();
					// This hole, and the outer outline from (108.27, 13.43) on, repeat the first
					// shape's coordinates shifted 79.44 units right. For example, 21.48 + 79.44 =
					// 100.92, 28.1 + 79.44 = 107.54 and 28.83 + 79.44 = 108.27. Editing one copy
					// does not change the other.
					reOneAnAAnPath.MoveTo (new CoreGraphics.CGPoint (100.92f, 9.65f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (101.71f, 5.14f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (104.97f, 5.14f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (107.54f, 7.06f), new CoreGraphics.CGPoint (106.53f, 5.14f), new CoreGraphics.CGPoint (107.54f, 5.89f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (104.07f, 9.65f), new CoreGraphics.CGPoint (107.54f, 8.48f), new CoreGraphics.CGPoint (105.98f, 9.65f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (100.92f, 9.65f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (100.92f, 9.65f));
					reOneAnAAnPath.ClosePath ();
					reOneAnAAnPath.MoveTo (new CoreGraphics.CGPoint (108.27f, 13.43f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (112.92f, 6.38f), new CoreGraphics.CGPoint (111.15f, 12.03f), new CoreGraphics.CGPoint (112.92f, 9.35f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (105.42f, 0.38f), new CoreGraphics.CGPoint (112.92f, 2.68f), new CoreGraphics.CGPoint (110.04f, 0.38f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (97.45f, 0.38f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (97.17f, 0.62f), new CoreGraphics.CGPoint (97.31f, 0.38f), new CoreGraphics.CGPoint (97.19f, 0.48f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (93.8f, 19.66f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (93.86f, 19.9f), new CoreGraphics.CGPoint (93.79f, 19.74f), new CoreGraphics.CGPoint (93.81f, 19.83f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (94.09f, 20f), new CoreGraphics.CGPoint (93.92f, 19.96f), new CoreGraphics.CGPoint (94f, 20f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (98.83f, 20f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (99.12f, 19.76f), new CoreGraphics.CGPoint (98.97f, 20f), new CoreGraphics.CGPoint (99.09f, 19.9f));
					// The same bottom opening as in the first shape, moved 79.44 right: the edge
					// at y 14.49 runs from 100.06 to 102.78 (20.62 and 23.34 plus 79.44).
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (100.06f, 14.49f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (102.78f, 14.49f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (105.81f, 19.85f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (106.06f, 20f), new CoreGraphics.CGPoint (105.86f, 19.94f), new CoreGraphics.CGPoint (105.96f, 20f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (111.59f, 20f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (111.59f, 20f));
					// Unlike the first shape, which carries on along y 20, this outline turns at
					// (111.59, 20) around a rounded corner. It then heads back up to (108.27,
					// 13.43), where it started.
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (111.89f, 19.71f), new CoreGraphics.CGPoint (111.76f, 20f), new CoreGraphics.CGPoint (111.89f, 19.87f));
					reOneAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (111.81f, 19.51f), new CoreGraphics.CGPoint (111.89f, 19.63f), new CoreGraphics.CGPoint (111.86f, 19.56f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (108.27f, 13.43f));
					reOneAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (108.27f, 13.43f));
					reOneAnAAnPath.ClosePath ();
					reOneAnAAnPath.UsesEvenOddFillRule = true;

					elneTiaRed.SetFill ();
					reOneAnAAnPath.Fill ();


					//// ReTwoAnTAn
					var reTwoAnTAnPath = new UIBezierPath ();
					// First of the white shapes, whose strokes are thinner than the red ones. This
					// shape's stem base runs from 112.62 to 114.62, 2 units wide against about
					// 4.74 for a red stem. This hole spans x 116.51 to 127.08 and y 2.82 to 10.72.
					reTwoAnTAnPath.MoveTo (new CoreGraphics.CGPoint (116.51f, 10.72f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (117.92f, 2.82f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (122.69f, 2.82f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (127.08f, 6.17f), new CoreGraphics.CGPoint (125.4f, 2.82f), new CoreGraphics.CGPoint (127.08f, 4.1f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (121.2f, 10.72f), new CoreGraphics.CGPoint (127.08f, 8.85f), new CoreGraphics.CGPoint (124.66f, 10.72f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (116.51f, 10.72f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (116.51f, 10.72f));
					reTwoAnTAnPath.ClosePath ();
					// The outer outline begins and ends at (123.46, 12.86). The hole above lies
					// inside it, so even-odd filling leaves the hole empty.
					reTwoAnTAnPath.MoveTo (new CoreGraphics.CGPoint (123.46f, 12.86f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (129.66f, 5.89f), new CoreGraphics.CGPoint (127.24f, 12.02f), new CoreGraphics.CGPoint (129.66f, 9.32f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (122.86f, 0.42f), new CoreGraphics.CGPoint (129.66f, 2.51f), new CoreGraphics.CGPoint (127.05f, 0.42f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (115.99f, 0.42f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (115.7f, 0.66f), new CoreGraphics.CGPoint (115.85f, 0.42f), new CoreGraphics.CGPoint (115.73f, 0.52f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (112.34f, 19.64f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (112.4f, 19.88f), new CoreGraphics.CGPoint (112.32f, 19.72f), new CoreGraphics.CGPoint (112.34f, 19.81f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (112.62f, 19.98f), new CoreGraphics.CGPoint (112.46f, 19.94f), new CoreGraphics.CGPoint (112.54f, 19.98f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (114.62f, 19.98f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (114.9f, 19.74f), new CoreGraphics.CGPoint (114.76f, 19.98f), new CoreGraphics.CGPoint (114.88f, 19.88f));
					// At y 13.12 the outline runs right from 116.09 to 120.6, then diagonally down
					// to (125.23, 19.86). This leaves an opening in the bottom between x 114.9 and
					// 125.23 that reaches up to y 13.12.
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (116.09f, 13.12f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (120.6f, 13.12f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (125.23f, 19.86f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (125.47f, 19.98f), new CoreGraphics.CGPoint (125.28f, 19.93f), new CoreGraphics.CGPoint (125.37f, 19.98f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (127.79f, 19.98f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (127.8f, 19.98f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (128.1f, 19.69f), new CoreGraphics.CGPoint (127.96f, 19.98f), new CoreGraphics.CGPoint (128.1f, 19.85f));
					reTwoAnTAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (128f, 19.48f), new CoreGraphics.CGPoint (128.1f, 19.61f), new CoreGraphics.CGPoint (128.06f, 19.53f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (123.46f, 12.86f));
					reTwoAnTAnPath.AddLineTo (new CoreGraphics.CGPoint (123.46f, 12.86f));
					reTwoAnTAnPath.ClosePath ();
					reTwoAnTAnPath.UsesEvenOddFillRule = true;

					// From here on the fill is the near-white color, set again before each of the
					// remaining shapes.
					elneTiaWhite.SetFill ();
					reTwoAnTAnPath.Fill ();


					//// ReThreeAnAAn
					var reThreeAnAAnPath = new UIBezierPath ();
					// Two loops of four curves each. The inner one spans x 132.11 to 147.62 and y
					// 2.9 to 17.48; the outer spans x 129.48 to 150.25 and y 0.41 to 19.97.
					// Even-odd fill paints only the band between them: a ring 2.63 units thick at
					// the sides (132.11 − 129.48) and 2.49 at top and bottom (2.9 − 0.41).
					reThreeAnAAnPath.MoveTo (new CoreGraphics.CGPoint (132.11f, 11.42f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (141.32f, 2.9f), new CoreGraphics.CGPoint (132.11f, 6.8f), new CoreGraphics.CGPoint (136.33f, 2.9f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (147.62f, 8.93f), new CoreGraphics.CGPoint (145.15f, 2.9f), new CoreGraphics.CGPoint (147.62f, 5.27f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (138.38f, 17.48f), new CoreGraphics.CGPoint (147.62f, 14.05f), new CoreGraphics.CGPoint (142.84f, 17.48f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (132.11f, 11.42f), new CoreGraphics.CGPoint (134.57f, 17.48f), new CoreGraphics.CGPoint (132.11f, 15.1f));
					reThreeAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (132.11f, 11.42f));
					reThreeAnAAnPath.ClosePath ();
					// The outer loop starts at its rightmost point (150.25, 8.76) and goes once
					// around through four curves back to it.
					reThreeAnAAnPath.MoveTo (new CoreGraphics.CGPoint (150.25f, 8.76f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (141.55f, 0.41f), new CoreGraphics.CGPoint (150.25f, 3.85f), new CoreGraphics.CGPoint (146.67f, 0.41f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (129.48f, 11.62f), new CoreGraphics.CGPoint (135f, 0.41f), new CoreGraphics.CGPoint (129.48f, 5.54f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (138.18f, 19.97f), new CoreGraphics.CGPoint (129.48f, 16.54f), new CoreGraphics.CGPoint (133.06f, 19.97f));
					reThreeAnAAnPath.AddCurveToPoint (new CoreGraphics.CGPoint (150.25f, 8.76f), new CoreGraphics.CGPoint (144.73f, 19.97f), new CoreGraphics.CGPoint (150.25f, 14.84f));
					reThreeAnAAnPath.AddLineTo (new CoreGraphics.CGPoint (150.25f, 8.76f));
					reThreeAnAAnPath.ClosePath ();
					reThreeAnAAnPath.UsesEvenOddFillRule = true;

					elneTiaWhite.SetFill ();
					reThreeAnAAnPath.Fill ();


					//// VOne
					var vOnePath = new UIBezierPath ();
					// Triangular hole with corners (159.84, 3.91), (161.67, 10.74) and (155.53,
					// 10.74). It lies inside the outer outline that follows.
					vOnePath.MoveTo (new CoreGraphics.CGPoint (159.84f, 3.91f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (161.67f, 10.74f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (155.53f, 10.74f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (159.84f, 3.91f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (159.84f, 3.91f));
					vOnePath.ClosePath ();
					vOnePath.MoveTo (new CoreGraphics.CGPoint (161.58f, 0.61f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (161.3f, 0.4f), new CoreGraphics.CGPoint (161.55f, 0.49f), new CoreGraphics.CGPoint (161.43f, 0.4f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (159.39f, 0.4f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (159.15f, 0.54f), new CoreGraphics.CGPoint (159.29f, 0.4f), new CoreGraphics.CGPoint (159.2f, 0.45f));
					// The left edge runs from (159.15, 0.54) down to (147.12, 19.55). It leans far
					// more than the stems, 12.03 units left over 19.01 down.
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (147.12f, 19.55f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (147.11f, 19.85f), new CoreGraphics.CGPoint (147.06f, 19.64f), new CoreGraphics.CGPoint (147.06f, 19.76f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (147.36f, 20f), new CoreGraphics.CGPoint (147.16f, 19.94f), new CoreGraphics.CGPoint (147.26f, 20f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (149.58f, 20f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (149.83f, 19.86f), new CoreGraphics.CGPoint (149.68f, 20f), new CoreGraphics.CGPoint (149.77f, 19.95f));
					// The crossbar's lower edge lies at y 13.14, from x 154.04 to 162.31. The
					// triangular hole's bottom at y 10.74 sits 2.4 units above it.
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (154.04f, 13.14f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (162.31f, 13.14f));
					// From the crossbar the outline drops to the bottom edge at x 164.19 and later
					// climbs the right edge back to (161.58, 0.61), its starting point.
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (164.19f, 19.79f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (164.47f, 20f), new CoreGraphics.CGPoint (164.22f, 19.91f), new CoreGraphics.CGPoint (164.34f, 20f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (166.57f, 20f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (166.58f, 20f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (166.87f, 19.71f), new CoreGraphics.CGPoint (166.74f, 20f), new CoreGraphics.CGPoint (166.87f, 19.87f));
					vOnePath.AddCurveToPoint (new CoreGraphics.CGPoint (166.84f, 19.57f), new CoreGraphics.CGPoint (166.87f, 19.66f), new CoreGraphics.CGPoint (166.86f, 19.61f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (161.58f, 0.61f));
					vOnePath.AddLineTo (new CoreGraphics.CGPoint (161.58f, 0.61f));
					vOnePath.ClosePath ();
					vOnePath.UsesEvenOddFillRule = true;

					elneTiaWhite.SetFill ();
					vOnePath.Fill ();


					//// RFive
					var rFivePath = new UIBezierPath ();
					// The hole has a leaning left edge from (170.82, 17.6) to (173.46, 2.79) and
					// two curves bulging right to x 184.34. It spans y 2.79 to 17.6.
					rFivePath.MoveTo (new CoreGraphics.CGPoint (175.12f, 17.6f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (170.82f, 17.6f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (173.46f, 2.79f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (177.84f, 2.79f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (184.34f, 8.88f), new CoreGraphics.CGPoint (181.73f, 2.79f), new CoreGraphics.CGPoint (184.34f, 5.23f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (175.12f, 17.6f), new CoreGraphics.CGPoint (184.34f, 13.77f), new CoreGraphics.CGPoint (180.29f, 17.6f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (175.12f, 17.6f));
					rFivePath.ClosePath ();
					// The outer outline starts at (187, 8.57), the largest x anywhere in the logo.
					// This point sets the 187-unit width at scale 1.
					rFivePath.MoveTo (new CoreGraphics.CGPoint (187f, 8.57f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (178.15f, 0.38f), new CoreGraphics.CGPoint (187f, 3.67f), new CoreGraphics.CGPoint (183.44f, 0.38f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (171.53f, 0.38f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (171.25f, 0.62f), new CoreGraphics.CGPoint (171.39f, 0.38f), new CoreGraphics.CGPoint (171.27f, 0.48f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (167.88f, 19.66f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (167.95f, 19.9f), new CoreGraphics.CGPoint (167.87f, 19.74f), new CoreGraphics.CGPoint (167.89f, 19.83f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (168.17f, 20f), new CoreGraphics.CGPoint (168f, 19.96f), new CoreGraphics.CGPoint (168.08f, 20f));
					// The bottom edge runs from 168.17 to 174.79 at y 20, and a single curve then
					// sweeps back up to (187, 8.57).
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (174.79f, 20f));
					rFivePath.AddCurveToPoint (new CoreGraphics.CGPoint (187f, 8.57f), new CoreGraphics.CGPoint (181.63f, 20f), new CoreGraphics.CGPoint (187f, 14.98f));
					rFivePath.AddLineTo (new CoreGraphics.CGPoint (187f, 8.57f));
					rFivePath.ClosePath ();
					rFivePath.UsesEvenOddFillRule = true;

					elneTiaWhite.SetFill ();
					// Last fill of the method; nothing is drawn after it.
					rFivePath.Fill ();
				}
			}

			//// Group
			{
				// Pairs with the SaveState call above and discards the scale and the fill colors
				// set in between. Removing either call alone would leave the context's state stack
				// unbalanced for the caller.
				context.RestoreState ();
			}
		}

		#endregion
	}
}
