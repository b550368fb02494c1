/*
 * Draws small vector icons into the current graphics context: two 40 by 24 card-shaped badges and
 * three variants of a three-bar volume indicator. Each method gets the current context, saves its
 * state, draws, and restores it, so the fill colors, clips and transforms it sets do not carry
 * over to the caller. The card methods build their paths in a fixed 40 by 24 design space, pass
 * them with the target rect to ScaleTo, and then fill them in order, so later fills paint over
 * earlier ones. The volume methods translate, scale and clip the context themselves to map a 50 by
 * 50 design space onto rect.
 */
using System;
using System.Linq;
using CoreGraphics;
using AppKit;
using Foundation;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;
namespace ElneTia.Mac.ViewElements
{
    public static partial class Icons
    {
		/// <summary>
		/// Paths are built in design coordinates and only filled after ScaleTo has received them,
		/// so every shape must be listed in that array to be drawn consistently with the others.
		/// </summary>
		public static void DrawMasterCard(CGRect rect, bool aspectScale = true)
		{
			CoreGraphics.CGContext g = UIGraphics.GetCurrentContext();
			
			// Whatever ScaleTo changes on g stays between this SaveState and the RestoreState at
			// the end of the method.
			g.SaveState();
			
			
			// The rounded 40 by 24 rectangle is the full design area and is filled first, so every
			// other shape sits on top of it.
			PaintCode.Base.UIBezierPath rectanglePath = PaintCode.Base.UIBezierPath.FromRoundedRect(new CGRect(x: 0, y: 0, width: 40, height: 24), cornerRadius: 2);
			// This strip spans x 17.11 to 23.84, across the seam where path and bezier2Path meet;
			// it is filled before them, so they paint over it wherever they overlap.
			PaintCode.Base.UIBezierPath rectanglePath1 = PaintCode.Base.UIBezierPath.FromRect(new CGRect(x: 17.11, y: 5.67, width: 6.73, height: 12.02));
			
			// A closed curve that starts at the strip's left edge (x 17.54), bulges left to about
			// x 7.35 and returns; it passes through (20.48, 5.67) and (20.48, 17.69), the same
			// points bezier2Path uses.
			NSBezierPath path = new NSBezierPath();
			path.MoveTo(new CGPoint(x: 17.54, y: 11.68));
			path.AddCurveToPoint(new CGPoint(x: 20.48, y: 5.67), new CGPoint(x: 17.54, y: 9.33), new CGPoint(x: 18.62, y: 7.12));
			path.AddCurveToPoint(new CGPoint(x: 10.07, y: 6.49), new CGPoint(x: 17.32, y: 3.2), new CGPoint(x: 12.8, y: 3.56));
			path.AddCurveToPoint(new CGPoint(x: 10.07, y: 16.86), new CGPoint(x: 7.35, y: 9.42), new CGPoint(x: 7.35, y: 13.93));
			path.AddCurveToPoint(new CGPoint(x: 20.48, y: 17.69), new CGPoint(x: 12.8, y: 19.79), new CGPoint(x: 17.32, y: 20.15));
			path.AddCurveToPoint(new CGPoint(x: 17.54, y: 11.68), new CGPoint(x: 18.62, y: 16.24), new CGPoint(x: 17.54, y: 14.02));
			path.AddLineTo(new CGPoint(x: 17.54, y: 11.68));
			path.ClosePath();
			
			
			// Mirror shape of path, bulging right to x 32.93 and meeting path at the two shared
			// points near x 20.48.
			NSBezierPath bezier2Path = new NSBezierPath();
			bezier2Path.MoveTo(new CGPoint(x: 32.93, y: 11.68));
			bezier2Path.AddCurveToPoint(new CGPoint(x: 28.59, y: 18.55), new CGPoint(x: 32.93, y: 14.6), new CGPoint(x: 31.24, y: 17.27));
			bezier2Path.AddCurveToPoint(new CGPoint(x: 20.48, y: 17.69), new CGPoint(x: 25.95, y: 19.83), new CGPoint(x: 22.79, y: 19.5));
			bezier2Path.AddCurveToPoint(new CGPoint(x: 23.42, y: 11.68), new CGPoint(x: 22.33, y: 16.24), new CGPoint(x: 23.42, y: 14.02));
			bezier2Path.AddCurveToPoint(new CGPoint(x: 20.48, y: 5.67), new CGPoint(x: 23.42, y: 9.33), new CGPoint(x: 22.33, y: 7.12));
			bezier2Path.AddCurveToPoint(new CGPoint(x: 28.59, y: 4.8), new CGPoint(x: 22.79, y: 3.86), new CGPoint(x: 25.95, y: 3.52));
			bezier2Path.AddCurveToPoint(new CGPoint(x: 32.93, y: 11.68), new CGPoint(x: 31.24, y: 6.08), new CGPoint(x: 32.93, y: 8.75));
			bezier2Path.AddLineTo(new CGPoint(x: 32.93, y: 11.68));
			bezier2Path.ClosePath();
			
			// Two tiny closed polygons near (32.4, 16.3), each only a few tenths of a unit across.
			NSBezierPath bezier3Path = new NSBezierPath();
			bezier3Path.MoveTo(new CGPoint(x: 32.19, y: 16.41));
			bezier3Path.AddLineTo(new CGPoint(x: 32.19, y: 16.17));
			bezier3Path.AddLineTo(new CGPoint(x: 32.29, y: 16.17));
			bezier3Path.AddLineTo(new CGPoint(x: 32.29, y: 16.12));
			bezier3Path.AddLineTo(new CGPoint(x: 32.04, y: 16.12));
			bezier3Path.AddLineTo(new CGPoint(x: 32.04, y: 16.17));
			bezier3Path.AddLineTo(new CGPoint(x: 32.15, y: 16.17));
			bezier3Path.AddLineTo(new CGPoint(x: 32.15, y: 16.41));
			bezier3Path.AddLineTo(new CGPoint(x: 32.19, y: 16.41));
			bezier3Path.ClosePath();
			bezier3Path.MoveTo(new CGPoint(x: 32.68, y: 16.41));
			bezier3Path.AddLineTo(new CGPoint(x: 32.68, y: 16.12));
			bezier3Path.AddLineTo(new CGPoint(x: 32.61, y: 16.12));
			bezier3Path.AddLineTo(new CGPoint(x: 32.52, y: 16.33));
			bezier3Path.AddLineTo(new CGPoint(x: 32.43, y: 16.12));
			bezier3Path.AddLineTo(new CGPoint(x: 32.36, y: 16.12));
			bezier3Path.AddLineTo(new CGPoint(x: 32.36, y: 16.41));
			bezier3Path.AddLineTo(new CGPoint(x: 32.41, y: 16.41));
			bezier3Path.AddLineTo(new CGPoint(x: 32.41, y: 16.19));
			bezier3Path.AddLineTo(new CGPoint(x: 32.5, y: 16.38));
			bezier3Path.AddLineTo(new CGPoint(x: 32.56, y: 16.38));
			bezier3Path.AddLineTo(new CGPoint(x: 32.64, y: 16.19));
			bezier3Path.AddLineTo(new CGPoint(x: 32.64, y: 16.41));
			bezier3Path.AddLineTo(new CGPoint(x: 32.68, y: 16.41));
			bezier3Path.ClosePath();

			// The array order does not set paint order; the Fill calls below do.
			ScaleTo(g, rect, aspectScale, false, new NSBezierPath[] { rectanglePath, rectanglePath1, path, bezier2Path, bezier3Path });

			//// draw background colors
			UIColor.FromRGBA(0.933f, 0.933f, 0.933f, 1f).SetFill();
			rectanglePath.Fill();
			UIColor.FromRGBA(1f, 0.373f, 0f, 1f).SetFill();
			// The strip is filled before path and bezier2Path, so only the parts of it they leave
			// uncovered stay visible.
			rectanglePath1.Fill();
			UIColor.FromRGBA(0.922f, 0f, 0.106f, 1f).SetFill();
			path.Fill();
			UIColor.FromRGBA(0.969f, 0.62f, 0.106f, 1f).SetFill();
			bezier2Path.Fill();
			// No new SetFill comes before this call, so bezier3Path uses the same fill color as
			// bezier2Path.
			bezier3Path.Fill();

			g.RestoreState();
		}

		/// <summary>
		/// Same structure as DrawMasterCard: build paths in the 40 by 24 design space, pass them to
		/// ScaleTo, then fill in order inside a save and restore pair.
		/// </summary>
		public static void DrawVisa(CGRect rect, bool aspectScale = true)
		{
			CoreGraphics.CGContext g = UIGraphics.GetCurrentContext();

			g.SaveState();
			
			
			// Same rounded background and fill color as in DrawMasterCard.
			PaintCode.Base.UIBezierPath rectanglePath = PaintCode.Base.UIBezierPath.FromRoundedRect(new CGRect(x: 0, y: 0, width: 40, height: 24), cornerRadius: 2);
			
			// A four-point parallelogram made only of straight lines.
			NSBezierPath bezier3Path = new NSBezierPath();
			bezier3Path.MoveTo(new CGPoint(x: 14.7, y: 16.85));
			bezier3Path.AddLineTo(new CGPoint(x: 16.45, y: 6.68));
			bezier3Path.AddLineTo(new CGPoint(x: 19.25, y: 6.68));
			bezier3Path.AddLineTo(new CGPoint(x: 17.5, y: 16.85));
			bezier3Path.AddLineTo(new CGPoint(x: 14.7, y: 16.85));
			bezier3Path.ClosePath();
			
			NSBezierPath bezier4Path = new NSBezierPath();
			bezier4Path.MoveTo(new CGPoint(x: 27.67, y: 6.93));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 25.16, y: 6.5), new CGPoint(x: 27.11, y: 6.72), new CGPoint(x: 26.24, y: 6.5));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 20.42, y: 9.86), new CGPoint(x: 22.39, y: 6.5), new CGPoint(x: 20.43, y: 7.88));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 22.87, y: 12.62), new CGPoint(x: 20.4, y: 11.32), new CGPoint(x: 21.81, y: 12.13));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 24.33, y: 13.88), new CGPoint(x: 23.97, y: 13.12), new CGPoint(x: 24.33, y: 13.44));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 22.65, y: 14.87), new CGPoint(x: 24.32, y: 14.56), new CGPoint(x: 23.46, y: 14.87));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 20.01, y: 14.34), new CGPoint(x: 21.53, y: 14.87), new CGPoint(x: 20.93, y: 14.72));
			bezier4Path.AddLineTo(new CGPoint(x: 19.65, y: 14.18));
			bezier4Path.AddLineTo(new CGPoint(x: 19.26, y: 16.46));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 22.38, y: 17), new CGPoint(x: 19.91, y: 16.74), new CGPoint(x: 21.12, y: 16.99));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 27.26, y: 13.52), new CGPoint(x: 25.33, y: 17), new CGPoint(x: 27.24, y: 15.63));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 24.91, y: 10.76), new CGPoint(x: 27.27, y: 12.37), new CGPoint(x: 26.52, y: 11.49));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 23.33, y: 9.5), new CGPoint(x: 23.93, y: 10.29), new CGPoint(x: 23.33, y: 9.98));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 24.94, y: 8.62), new CGPoint(x: 23.33, y: 9.08), new CGPoint(x: 23.84, y: 8.62));
			bezier4Path.AddCurveToPoint(new CGPoint(x: 27.04, y: 9.01), new CGPoint(x: 25.86, y: 8.61), new CGPoint(x: 26.52, y: 8.81));
			bezier4Path.AddLineTo(new CGPoint(x: 27.29, y: 9.13));
			bezier4Path.AddLineTo(new CGPoint(x: 27.67, y: 6.93));
			bezier4Path.AddLineTo(new CGPoint(x: 27.67, y: 6.93));
			bezier4Path.ClosePath();
			
			// Two subpaths: an outer outline closed at (34.86, 6.69), then a second closed subpath
			// starting at (31.4, 13.24) inside it.
			NSBezierPath bezier5Path = new NSBezierPath();
			bezier5Path.MoveTo(new CGPoint(x: 34.86, y: 6.69));
			bezier5Path.AddLineTo(new CGPoint(x: 32.69, y: 6.69));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 31.22, y: 7.53), new CGPoint(x: 32.02, y: 6.69), new CGPoint(x: 31.52, y: 6.87));
			bezier5Path.AddLineTo(new CGPoint(x: 27.06, y: 16.85));
			bezier5Path.AddLineTo(new CGPoint(x: 30, y: 16.85));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 30.59, y: 15.32), new CGPoint(x: 30, y: 16.85), new CGPoint(x: 30.48, y: 15.6));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 34.18, y: 15.33), new CGPoint(x: 30.91, y: 15.32), new CGPoint(x: 33.77, y: 15.33));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 34.52, y: 16.85), new CGPoint(x: 34.27, y: 15.68), new CGPoint(x: 34.52, y: 16.85));
			bezier5Path.AddLineTo(new CGPoint(x: 37.13, y: 16.85));
			bezier5Path.AddLineTo(new CGPoint(x: 34.86, y: 6.69));
			bezier5Path.AddLineTo(new CGPoint(x: 34.86, y: 6.69));
			bezier5Path.ClosePath();
			// Second subpath of bezier5Path; how it combines with the outer outline depends on the
			// path's winding rule, which this method does not set.
			bezier5Path.MoveTo(new CGPoint(x: 31.4, y: 13.24));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 32.52, y: 10.4), new CGPoint(x: 31.63, y: 12.66), new CGPoint(x: 32.52, y: 10.4));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 32.89, y: 9.43), new CGPoint(x: 32.5, y: 10.43), new CGPoint(x: 32.75, y: 9.81));
			bezier5Path.AddLineTo(new CGPoint(x: 33.08, y: 10.3));
			bezier5Path.AddCurveToPoint(new CGPoint(x: 33.73, y: 13.24), new CGPoint(x: 33.08, y: 10.3), new CGPoint(x: 33.61, y: 12.73));
			bezier5Path.AddLineTo(new CGPoint(x: 31.4, y: 13.24));
			bezier5Path.AddLineTo(new CGPoint(x: 31.4, y: 13.24));
			bezier5Path.ClosePath();
			
			// Shares the point (9.31, 12.21) with bezier7Path, so the two shapes touch there.
			NSBezierPath bezier6Path = new NSBezierPath();
			bezier6Path.MoveTo(new CGPoint(x: 12.35, y: 6.68));
			bezier6Path.AddLineTo(new CGPoint(x: 9.6, y: 13.62));
			bezier6Path.AddLineTo(new CGPoint(x: 9.31, y: 12.21));
			bezier6Path.AddCurveToPoint(new CGPoint(x: 5.43, y: 7.94), new CGPoint(x: 8.8, y: 10.59), new CGPoint(x: 7.21, y: 8.83));
			bezier6Path.AddLineTo(new CGPoint(x: 7.94, y: 16.84));
			bezier6Path.AddLineTo(new CGPoint(x: 10.9, y: 16.84));
			bezier6Path.AddLineTo(new CGPoint(x: 15.32, y: 6.68));
			bezier6Path.AddLineTo(new CGPoint(x: 12.35, y: 6.68));
			bezier6Path.AddLineTo(new CGPoint(x: 12.35, y: 6.68));
			bezier6Path.ClosePath();
			
			NSBezierPath bezier7Path = new NSBezierPath();
			bezier7Path.MoveTo(new CGPoint(x: 7.06, y: 6.68));
			bezier7Path.AddLineTo(new CGPoint(x: 2.54, y: 6.68));
			bezier7Path.AddLineTo(new CGPoint(x: 2.5, y: 6.89));
			bezier7Path.AddCurveToPoint(new CGPoint(x: 9.31, y: 12.21), new CGPoint(x: 6.02, y: 7.73), new CGPoint(x: 8.34, y: 9.77));
			bezier7Path.AddLineTo(new CGPoint(x: 8.33, y: 7.54));
			bezier7Path.AddCurveToPoint(new CGPoint(x: 7.06, y: 6.68), new CGPoint(x: 8.16, y: 6.89), new CGPoint(x: 7.67, y: 6.7));
			bezier7Path.AddLineTo(new CGPoint(x: 7.06, y: 6.68));
			bezier7Path.ClosePath();

			// Every path built above is in this array, including bezier7Path, which is filled in a
			// different color.
			ScaleTo(g, rect, aspectScale, false, new NSBezierPath[] { rectanglePath, bezier3Path, bezier4Path, bezier5Path, bezier6Path, bezier7Path });

			//// draw background colors

			UIColor.FromRGBA(0.933f, 0.933f, 0.933f, 1f).SetFill();
			rectanglePath.Fill();
			// One SetFill covers the next four Fill calls, since the fill color stays in effect
			// until it is set again.
			UIColor.FromRGBA(0f, 0.275f, 0.525f, 1f).SetFill();
			bezier3Path.Fill();
			bezier4Path.Fill();
			bezier5Path.Fill();
			bezier6Path.Fill();
			// Changed only for bezier7Path, the last shape filled.
			UIColor.FromRGBA(0.937f, 0.608f, 0.067f, 1f).SetFill();
			bezier7Path.Fill();
			g.RestoreState();
		}


		#region VolumeBar 

		/// <summary>
		/// Three 50-wide, 10-tall bars sit at y 0, 20 and 40 in a 50 by 50 design space; the bars
		/// at 0 and 20 use color (Colors.Grey when null) and the bar at 40 uses the fixed red fill.
		/// </summary>
		public static void DrawLowVolumeIcon(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			// Rounding the scale to two decimals can make the drawing slightly larger than rect;
			// the clip cuts off that overflow. For width 33.33, 33.33 / 50 = 0.6666 rounds to
			// 0.67, and 50 × 0.67 = 33.5.
			context.ClipToRect(rect);
			// Translating before scaling keeps rect's origin fixed, so the design space grows or
			// shrinks from that corner.
			context.TranslateCTM(rect.X, rect.Y);

			// Maps 50 design units to rect's size, rounded to two decimals. For a 100 by 60 rect
			// this gives 2.0 and 1.2.
			float scaledSize = (float)Math.Round(rect.Width / 50, 2);
			float scaledHeight = (float)Math.Round(rect.Height / 50, 2);

			if (aspectScale)
			{
				// Uses the smaller factor for both axes to keep the bars' proportions. For 100 by
				// 60 both become 1.2, so each bar draws 60 wide and 12 tall, and the drawing is 60
				// by 60.
				scaledSize = scaledHeight = Math.Min(scaledSize, scaledHeight);
			}

			context.ScaleCTM((nfloat)scaledSize, (nfloat)scaledHeight);

			// Color Declarations
			(color ?? Colors.Grey).SetFill();
			UIBezierPath.FromRect (new CGRect (0, 0, 50, 10)).Fill ();
			UIBezierPath.FromRect (new CGRect (0, 20, 50, 10)).Fill ();
			// This fill color stays in effect for any later Fill in this method, so every bar
			// after this line is red.
			NSColor.FromRgb (0.843f, 0.071f, 0.119f).SetFill ();
			UIBezierPath.FromRect (new CGRect (0, 40, 50, 10)).Fill ();
			context.RestoreState();
		}

		/// <summary>
		/// Same layout and scaling as DrawLowVolumeIcon, but only the bar at y 0 uses color; the
		/// bars at 20 and 40 use the fixed red fill.
		/// </summary>
		public static void DrawMidVolumeIcon(CGRect rect, NSColor color = null, bool aspectScale = true)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			context.ClipToRect(rect);
			context.TranslateCTM(rect.X, rect.Y);

			float scaledSize = (float)Math.Round(rect.Width / 50, 2);
			float scaledHeight = (float)Math.Round(rect.Height / 50, 2);

			if (aspectScale)
			{
				scaledSize = scaledHeight = Math.Min(scaledSize, scaledHeight);
			}

			context.ScaleCTM((nfloat)scaledSize, (nfloat)scaledHeight);
			
			// Color Declarations
			(color ?? Colors.Grey).SetFill();
			UIBezierPath.FromRect (new CGRect (0, 0, 50, 10)).Fill ();
			// Set once and reused by both following Fill calls, so the bars at y 20 and 40 match.
			NSColor.FromRgb (0.843f, 0.071f, 0.119f).SetFill ();
			UIBezierPath.FromRect (new CGRect (0, 20, 50, 10)).Fill ();
			UIBezierPath.FromRect (new CGRect (0, 40, 50, 10)).Fill ();
			context.RestoreState();
		}

		/// <summary>
		/// Same layout and scaling as the other volume icons, with no color parameter: all three
		/// bars use the fixed red fill.
		/// </summary>
		public static void DrawHighVolumeIcon(CGRect rect, bool aspectScale = true)
		{
			CGContext context = UIGraphics.GetCurrentContext();
			context.SaveState();
			context.ClipToRect(rect);
			context.TranslateCTM(rect.X, rect.Y);

			float scaledSize = (float)Math.Round(rect.Width / 50, 2);
			float scaledHeight = (float)Math.Round(rect.Height / 50, 2);

			if (aspectScale)
			{
				scaledSize = scaledHeight = Math.Min(scaledSize, scaledHeight);
			}

			context.ScaleCTM((nfloat)scaledSize, (nfloat)scaledHeight);
			
			// Color Declarations
			NSColor.FromRgb (0.843f, 0.071f, 0.119f).SetFill ();
			// All three fills share the single SetFill above them.
			UIBezierPath.FromRect (new CGRect (0, 0, 50, 10)).Fill ();
			UIBezierPath.FromRect (new CGRect (0, 20, 50, 10)).Fill ();
			UIBezierPath.FromRect (new CGRect (0, 40, 50, 10)).Fill ();
			context.RestoreState();
		}

		#endregion
    }
}
