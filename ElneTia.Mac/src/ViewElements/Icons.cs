/*
 * Draws fixed vector icons (a left arrow, a right arrow and a card glyph) into a caller-supplied
 * rectangle of the current graphics context. Each Draw method builds NSBezierPath outlines in its
 * own small coordinate space, saves the context state, calls the private ScaleTo extension to
 * clip, translate and scale the context so those outlines fit the rectangle, fills them, then
 * restores the state. ScaleTo reads the paths' bounds, so it must run after the paths are built
 * and before anything is filled.
 */
using System;
using System.Linq;
using AppKit;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

// ReSharper disable once CheckNamespace
namespace ElneTia.Mac.ViewElements
{
	public static partial class Icons
	{
		#region ArrowLeft

		/// <summary>
		/// Fills a left-pointing chevron drawn in a 6 by 10 unit space with the given color. With
		/// aspectScale the proportions are kept. Center shifts the drawing along only one axis, as
		/// decided in ScaleTo.
		/// </summary>
		public static void DrawArrowLeft(CoreGraphics.CGRect rect, NSColor color, bool aspectScale = true, bool center = false)
		{
			var path = new NSBezierPath { MiterLimit = 4 };
			// A single closed outline that starts and ends at the same point, so ClosePath adds no
			// visible edge.
			path.MoveTo(new CoreGraphics.CGPoint(6, 8.8f));
			path.AddLineTo(new CoreGraphics.CGPoint(2.33f, 4.98f));
			path.AddLineTo(new CoreGraphics.CGPoint(6, 1.21f));
			path.AddLineTo(new CoreGraphics.CGPoint(4.84f, 0));
			path.AddLineTo(new CoreGraphics.CGPoint(0, 4.98f));
			path.AddLineTo(new CoreGraphics.CGPoint(4.83f, 10));
			path.AddLineTo(new CoreGraphics.CGPoint(6, 8.8f));
			path.ClosePath();
			var context = UIGraphics.GetCurrentContext();
			// SaveState pairs with the RestoreState below; without it the clip and transform
			// applied by ScaleTo would stay on the context for later drawing.
			context.SaveState();
			context.ScaleTo(rect, aspectScale, center, path);
			color.SetFill();
			path.Fill();
			context.RestoreState();
		}

		#endregion

		#region ArrowRight

		/// <summary>
		/// Mirror image of the left arrow: every x here is 6 minus the matching x there, for
		/// example 2.33 becomes 3.67, so both arrows share the same 6 by 10 bounds and scale
		/// identically.
		/// </summary>
		public static void DrawArrowRight(CoreGraphics.CGRect rect, NSColor color, bool aspectScale = true, bool center = false)
		{
			var path = new NSBezierPath { MiterLimit = 4 };
			path.MoveTo(new CoreGraphics.CGPoint(0, 8.8f));
			path.AddLineTo(new CoreGraphics.CGPoint(3.67f, 4.98f));
			path.AddLineTo(new CoreGraphics.CGPoint(0, 1.21f));
			path.AddLineTo(new CoreGraphics.CGPoint(1.16f, 0));
			path.AddLineTo(new CoreGraphics.CGPoint(6, 4.98f));
			path.AddLineTo(new CoreGraphics.CGPoint(1.17f, 10));
			path.AddLineTo(new CoreGraphics.CGPoint(0, 8.8f));
			path.ClosePath();
			var context = UIGraphics.GetCurrentContext();
			context.SaveState();
			context.ScaleTo(rect, aspectScale, center, path);
			color.SetFill();
			path.Fill();
			context.RestoreState();
		}

		#endregion

		#region CreditCard

		/// <summary>
		/// Takes no color and never centers. A light rounded 55 by 33 background and a glyph made
		/// of several closed subpaths are scaled together. The combined bounds come from the
		/// background, so a 110 by 66 rect gives a scale of 2.
		/// </summary>
		public static void DrawCreditCard(CoreGraphics.CGRect rect, bool aspectScale = true)
		{
			// The corner radius is in icon units, so after scaling it grows with the icon, for
			// example to 4 at scale 2.
			var path = UIBezierPath.FromRoundedRect(new CoreGraphics.CGRect(0, 0, 55, 33), 2);
			// Each MoveTo below starts a new closed subpath of the glyph. Two of them sit inside
			// the outline drawn just before them.
			var path2 = new NSBezierPath();
			path2.MoveTo(new CoreGraphics.CGPoint(12.3f, 20.63f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(15.36f, 18.75f), new CoreGraphics.CGPoint(13.99f, 20.63f), new CoreGraphics.CGPoint(14.9f, 19.64f));
			path2.AddLineTo(new CoreGraphics.CGPoint(13.8f, 18.01f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(12.3f, 19.03f), new CoreGraphics.CGPoint(13.57f, 18.57f), new CoreGraphics.CGPoint(12.97f, 19.03f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(10.35f, 17f), new CoreGraphics.CGPoint(11.16f, 19.03f), new CoreGraphics.CGPoint(10.35f, 18.15f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(12.3f, 14.98f), new CoreGraphics.CGPoint(10.35f, 15.85f), new CoreGraphics.CGPoint(11.16f, 14.98f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(13.8f, 16f), new CoreGraphics.CGPoint(12.97f, 14.98f), new CoreGraphics.CGPoint(13.57f, 15.44f));
			path2.AddLineTo(new CoreGraphics.CGPoint(15.36f, 15.25f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(12.3f, 13.38f), new CoreGraphics.CGPoint(14.9f, 14.34f), new CoreGraphics.CGPoint(13.99f, 13.38f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(8.51f, 17f), new CoreGraphics.CGPoint(10.15f, 13.38f), new CoreGraphics.CGPoint(8.51f, 14.84f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(12.3f, 20.63f), new CoreGraphics.CGPoint(8.51f, 19.16f), new CoreGraphics.CGPoint(10.15f, 20.63f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(22.36f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(20.29f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(19.11f, 18.15f));
			path2.AddLineTo(new CoreGraphics.CGPoint(18.19f, 18.15f));
			path2.AddLineTo(new CoreGraphics.CGPoint(18.19f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(16.38f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(16.38f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(19.89f, 13.5f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(22.33f, 15.83f), new CoreGraphics.CGPoint(21.44f, 13.5f), new CoreGraphics.CGPoint(22.33f, 14.53f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(20.93f, 17.93f), new CoreGraphics.CGPoint(22.33f, 17.05f), new CoreGraphics.CGPoint(21.59f, 17.7f));
			path2.AddLineTo(new CoreGraphics.CGPoint(22.36f, 20.5f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(19.62f, 16.57f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(20.49f, 15.82f), new CoreGraphics.CGPoint(20.1f, 16.57f), new CoreGraphics.CGPoint(20.49f, 16.31f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(19.62f, 15.07f), new CoreGraphics.CGPoint(20.49f, 15.33f), new CoreGraphics.CGPoint(20.1f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(18.19f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(18.19f, 16.57f));
			path2.AddLineTo(new CoreGraphics.CGPoint(19.62f, 16.57f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(28.71f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(28.71f, 18.93f));
			path2.AddLineTo(new CoreGraphics.CGPoint(25.38f, 18.93f));
			path2.AddLineTo(new CoreGraphics.CGPoint(25.38f, 17.74f));
			path2.AddLineTo(new CoreGraphics.CGPoint(28.64f, 17.74f));
			path2.AddLineTo(new CoreGraphics.CGPoint(28.64f, 16.16f));
			path2.AddLineTo(new CoreGraphics.CGPoint(25.38f, 16.16f));
			path2.AddLineTo(new CoreGraphics.CGPoint(25.38f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(28.71f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(28.71f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(23.57f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(23.57f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(28.71f, 20.5f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(32.96f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(30.01f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(30.01f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(32.95f, 13.5f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(36.74f, 16.99f), new CoreGraphics.CGPoint(35.15f, 13.5f), new CoreGraphics.CGPoint(36.74f, 14.82f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(32.96f, 20.5f), new CoreGraphics.CGPoint(36.74f, 19.17f), new CoreGraphics.CGPoint(35.15f, 20.5f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(32.95f, 18.93f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(34.89f, 16.99f), new CoreGraphics.CGPoint(34.18f, 18.93f), new CoreGraphics.CGPoint(34.89f, 18.03f));
			path2.AddCurveToPoint(new CoreGraphics.CGPoint(32.96f, 15.07f), new CoreGraphics.CGPoint(34.89f, 15.91f), new CoreGraphics.CGPoint(34.24f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(31.81f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(31.81f, 18.93f));
			path2.AddLineTo(new CoreGraphics.CGPoint(32.95f, 18.93f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(39.7f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(39.7f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(37.89f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(37.89f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(39.7f, 20.5f));
			path2.ClosePath();
			path2.MoveTo(new CoreGraphics.CGPoint(44.58f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(44.58f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(46.53f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(46.53f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(40.81f, 13.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(40.81f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(42.77f, 15.07f));
			path2.AddLineTo(new CoreGraphics.CGPoint(42.77f, 20.5f));
			path2.AddLineTo(new CoreGraphics.CGPoint(44.58f, 20.5f));
			path2.ClosePath();

			var context = UIGraphics.GetCurrentContext();
			context.SaveState();
			// Both paths are passed so the scale is computed from their largest extents and both
			// are drawn under the same transform.
			context.ScaleTo(rect, aspectScale, false, path, path2);

			// The background is filled first so that the glyph fill below paints on top of it.
			UIColor.FromRGBA(0.933f, 0.933f, 0.933f, 1.0f).SetFill();
			path.Fill();

			Colors.Grey.SetFill();
			path2.Fill();

			context.RestoreState();
		}

		#endregion

		/// <summary>
		/// Clips to rect, moves the origin to its corner, optionally centers, and then scales the
		/// context. Paths drawn afterwards in icon units therefore land inside rect. Enumerable.Max
		/// throws on an empty sequence, so at least one path is required.
		/// </summary>
		private static void ScaleTo(this CoreGraphics.CGContext context, CoreGraphics.CGRect rect, bool aspectScale, bool center, params NSBezierPath[] paths)
		{
			// Using the maximum X rather than the width measures the icon from its origin (0, 0),
			// so any empty margin left of or above the outline counts as part of the icon.
			var maxPathWidth = paths.Max(p => p.Bounds.GetMaxX()); // ie the maximum width
			var maxPathHeight = paths.Max(p => p.Bounds.GetMaxY()); // ie the maximum height
			// Clip to target rectangle
			context.ClipToRect(rect);

			// Set origin to target rectangle
			context.TranslateCTM(rect.X, rect.Y);

			// Calculate current scale needed to match target rectangle
			var scaleX = (float)System.Math.Round(rect.Width / maxPathWidth, 2);
			// Rounding to two decimals can leave the drawing slightly short of the rect. For an
			// arrow in a 20 by 20 rect, scaleX is 20/6 = 3.333, rounded to 3.33, and scaleY is
			// 20/10 = 2.
			var scaleY = (float)System.Math.Round(rect.Height / maxPathHeight, 2);

			// If aspect, scale the smallest common value
			if (aspectScale)
			{
				// Both axes take the smaller factor so nothing overflows the rect. In the arrow
				// example both become 2, giving a 12 by 20 drawing.
				scaleX = scaleY = System.Math.Min(scaleX, scaleY);
			}

			// If centered, determine a translation movement to center drawing
			if (center)
			{
				// These stay zero on the axis that is not centered.
				nfloat translateX = 0;
				nfloat translateY = 0;
				var scaledPathWidth = maxPathWidth * scaleX;
				var scaledPathHeight = maxPathHeight * scaleY;

				// Only the axis with more leftover space is centered. In the arrow example the
				// leftover height is 0 and the leftover width is 8, so the else branch gives
				// translateX = 4. Without aspectScale both leftovers are only rounding residue.
				if (rect.Height - scaledPathHeight >= rect.Width - scaledPathWidth)
				{
					translateY = (rect.Height - scaledPathHeight) / 2;
				}
				else
				{
					translateX = (rect.Width - scaledPathWidth) / 2;
				}

				// This translation is applied before the scale, so it is measured in rect units,
				// not icon units.
				context.TranslateCTM(translateX, translateY);
			}

			// The scale is applied last so it affects only later drawing. The clip set earlier
			// stays in unscaled rect coordinates.
			context.ScaleCTM(scaleX, scaleY);
		}
	}
}
