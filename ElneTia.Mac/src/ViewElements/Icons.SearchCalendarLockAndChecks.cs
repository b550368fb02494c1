/*
 * Draws a set of vector icons into the current graphics context from hard-coded path coordinates:
 * a magnifying glass, a calendar, a padlock, an X mark and several checkmarks. Each method gets
 * the current context, saves its state, moves and scales the coordinate system so the icon's
 * design coordinates land in the target area, sets a fill colour, fills, and restores the state so
 * the caller's context is left as it was. The methods that take a rect derive per-axis scale
 * factors from the rect size divided by the icon's design size. They round those factors to two
 * decimals and, with aspectScale, use the smaller one on both axes. The methods that take an
 * origin apply a single scaleSize instead, and DrawCheckGreen draws at design size wherever the
 * current origin sits.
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
        /// <summary>
        /// Builds the whole path before touching the context, because the path is handed to ScaleTo
        /// together with the rect and the aspect flag. The design coordinates run from about 0 to
        /// 50 on each axis.
        /// </summary>
        public static void DrawSearch(CGRect rect, NSColor color = null, bool aspectScale = true)
        {
            //// Magnifying Glass Drawing
            var magnifyingGlassPath = new NSBezierPath();
            magnifyingGlassPath.MiterLimit = 4;

            // First closed subpath: the handle, a short bar from around (36.6, 41.2) to a rounded
            // end near (49, 49).
            magnifyingGlassPath.MoveTo(new CGPoint(48.2f, 45));
            magnifyingGlassPath.AddLineTo(new CGPoint(40.63f, 37.43f));
            magnifyingGlassPath.AddLineTo(new CGPoint(40.54f, 37.54f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(36.64f, 41.18f), new CGPoint(39.37f, 38.88f), new CGPoint(38.06f, 40.1f));
            magnifyingGlassPath.AddLineTo(new CGPoint(44.24f, 48.79f));
            magnifyingGlassPath.AddLineTo(new CGPoint(44.31f, 48.86f));
            magnifyingGlassPath.AddLineTo(new CGPoint(44.32f, 48.87f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(48.19f, 48.87f), new CGPoint(45.39f, 49.94f), new CGPoint(47.12f, 49.94f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(48.19f, 44.99f), new CGPoint(49.26f, 47.8f), new CGPoint(49.26f, 46.06f));
            magnifyingGlassPath.AddLineTo(new CGPoint(48.2f, 45));
            magnifyingGlassPath.ClosePath();
            // Outer lens circle of radius 21 centred at (22, 21.34). It is traced right, low y,
            // left, high y, and the next subpath traces an inner circle of radius about 17.5 the
            // opposite way. Under the default non-zero winding rule the inner area cancels out, so
            // the lens is drawn as a ring. Reversing either circle would fill the lens solid.
            magnifyingGlassPath.MoveTo(new CGPoint(43f, 21.34f));
            magnifyingGlassPath.AddLineTo(new CGPoint(43f, 21.34f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(22f, 0.34f), new CGPoint(43f, 9.74f), new CGPoint(33.6f, 0.34f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(1f, 21.34f), new CGPoint(10.4f, 0.34f), new CGPoint(1f, 9.74f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(22f, 42.34f), new CGPoint(1f, 32.94f), new CGPoint(10.4f, 42.34f));
            magnifyingGlassPath.AddLineTo(new CGPoint(22f, 42.34f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(43f, 21.34f), new CGPoint(33.6f, 42.34f), new CGPoint(43f, 32.94f));
            magnifyingGlassPath.ClosePath();
            magnifyingGlassPath.MoveTo(new CGPoint(22f, 38.79f));
            magnifyingGlassPath.AddLineTo(new CGPoint(22.03f, 38.79f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(4.57f, 21.33f), new CGPoint(12.39f, 38.79f), new CGPoint(4.57f, 30.97f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(22.03f, 3.87f), new CGPoint(4.57f, 11.69f), new CGPoint(12.39f, 3.87f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(39.49f, 21.33f), new CGPoint(31.67f, 3.87f), new CGPoint(39.49f, 11.69f));
            magnifyingGlassPath.AddLineTo(new CGPoint(39.49f, 21.31f));
            magnifyingGlassPath.AddCurveToPoint(new CGPoint(22.01f, 38.79f), new CGPoint(39.49f, 30.96f), new CGPoint(31.66f, 38.79f));
            magnifyingGlassPath.AddLineTo(new CGPoint(22f, 38.79f));
            magnifyingGlassPath.ClosePath();

            var currentContext = UIGraphics.GetCurrentContext();
            currentContext.SaveState();
            ScaleTo(currentContext, rect, aspectScale, false, magnifyingGlassPath);

            (color ?? Colors.Grey).SetFill();
            magnifyingGlassPath.Fill();

            currentContext.RestoreState();
        }

        public static void DrawCalendar(CGRect rect, NSColor color = null, bool aspectScale = true)
        {
            // The calendar's design space is 100 by 100 units, so the scale factors are the rect
            // size divided by 100.
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // The clip stops anything that rounds past the rect from drawing outside it.
            context.ClipToRect(rect);
            context.TranslateCTM(rect.X, rect.Y);

            // Example: a 250 by 180 rect gives w = 2.5 and h = 1.8. With aspectScale both become
            // 1.8, so the icon is 180 by 180 at the rect's origin, not centred, and 70 units on
            // the right stay empty.
            var w = (float)System.Math.Round((double)(rect.Width / 100), 2);
            var h = (float)System.Math.Round((double)(rect.Height / 100), 2);
            if (aspectScale)
            {
                w = h = System.Math.Min(w, h);
            }

            context.ScaleCTM(w, h);

            (color ?? Colors.Grey).SetFill();
            // Six 16 by 12 day cells in two rows (y 46 and 67) at x 17, 42 and 67, then two 12 by
            // 17 binding tabs along y 0 to 17.
            UIBezierPath.FromRect(new CGRect(67, 46, 16, 12)).Fill();
            UIBezierPath.FromRect(new CGRect(42, 46, 16, 12)).Fill();
            UIBezierPath.FromRect(new CGRect(17, 46, 16, 12)).Fill();
            UIBezierPath.FromRect(new CGRect(67, 67, 16, 12)).Fill();
            UIBezierPath.FromRect(new CGRect(42, 67, 16, 12)).Fill();
            UIBezierPath.FromRect(new CGRect(17, 67, 16, 12)).Fill();
            UIBezierPath.FromRect(new CGRect(67, 0, 12, 17)).Fill();
            UIBezierPath.FromRect(new CGRect(21, 0, 12, 17)).Fill();

            // First subpath: the inner area from 8.33 to 91.67 units. Second subpath: the outer
            // outline from 0 to 100, with notches between y 12.5 and 25 where the tabs sit. The
            // two are wound in opposite directions, so the inner area is left unpainted rather
            // than erased, and the day cells filled above stay visible.
            var path = new NSBezierPath();
            path.MoveTo(new CGPoint(8.33f, 33.33f));
            path.AddLineTo(new CGPoint(91.67f, 33.33f));
            path.AddLineTo(new CGPoint(91.67f, 91.67f));
            path.AddLineTo(new CGPoint(8.33f, 91.67f));
            path.AddLineTo(new CGPoint(8.33f, 33.33f));
            path.ClosePath();
            path.MoveTo(new CGPoint(87.5f, 12.5f));
            path.AddLineTo(new CGPoint(87.5f, 25));
            path.AddLineTo(new CGPoint(58.33f, 25));
            path.AddLineTo(new CGPoint(58.33f, 12.5f));
            path.AddLineTo(new CGPoint(41.67f, 12.5f));
            path.AddLineTo(new CGPoint(41.67f, 25));
            path.AddLineTo(new CGPoint(12.5f, 25));
            path.AddLineTo(new CGPoint(12.5f, 12.5f));
            path.AddLineTo(new CGPoint(0, 12.5f));
            path.AddLineTo(new CGPoint(0, 100));
            path.AddLineTo(new CGPoint(100, 100));
            path.AddLineTo(new CGPoint(100, 12.5f));
            path.AddLineTo(new CGPoint(87.5f, 12.5f));
            path.AddLineTo(new CGPoint(87.5f, 12.5f));
            path.ClosePath();

            path.Fill();

            context.RestoreState();
        }

        public static void DrawLock(CGRect rect, NSColor color = null, bool aspectScale = true)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.ClipToRect(rect);
            context.TranslateCTM(rect.X, rect.Y);

            // Divides by the path's maximum x and y (43.16, 49.53) rather than its width. The
            // design box therefore starts at 0, even though the body begins at x = 7. Example: a
            // 100 by 100 rect gives 2.3169 → 2.32 and 2.019 → 2.02. With aspectScale both become
            // 2.02, so the height is 49.53 × 2.02 = 100.05 and the clip trims the last 0.05.
            var w = (float)System.Math.Round((double)(rect.Width / 43.16f), 2);
            var h = (float)System.Math.Round((double)(rect.Height / 49.53f), 2);
            if (aspectScale)
            {
                w = h = System.Math.Min(w, h);
            }

            context.ScaleCTM(w, h);

            (color ?? Colors.Grey).SetFill();

            var path = new NSBezierPath();
            path.MiterLimit = 4;

            // Outer outline: the shackle arch peaking at (25.08, 0) joined to the body rectangle
            // spanning x 7 to 43.16 and y 20.35 to 49.53.
            path.MoveTo(new CGPoint(37.03f, 20.36f));
            path.AddLineTo(new CGPoint(37.03f, 11.77f));
            path.AddLineTo(new CGPoint(37.03f, 11.77f));
            path.AddCurveToPoint(new CGPoint(25.08f, 0), new CGPoint(37.03f, 5.27f), new CGPoint(31.68f, 0));
            path.AddCurveToPoint(new CGPoint(13.13f, 11.77f), new CGPoint(18.48f, 0), new CGPoint(13.13f, 5.27f));
            path.AddLineTo(new CGPoint(13.13f, 20.35f));
            path.AddLineTo(new CGPoint(7, 20.35f));
            path.AddLineTo(new CGPoint(7, 49.53f));
            path.AddLineTo(new CGPoint(43.16f, 49.53f));
            path.AddLineTo(new CGPoint(43.16f, 20.35f));
            path.AddLineTo(new CGPoint(37.03f, 20.35f));
            path.AddLineTo(new CGPoint(37.03f, 20.36f));
            path.ClosePath();
            // The inner shackle opening and, in the next subpath, the body interior (x 10.75 to
            // 39.41, y 24 to 45.88). Each runs opposite to the outer outline, so the non-zero fill
            // leaves them hollow.
            path.MoveTo(new CGPoint(16.92f, 20.28f));
            path.AddLineTo(new CGPoint(16.92f, 11.77f));
            path.AddLineTo(new CGPoint(16.92f, 11.76f));
            path.AddCurveToPoint(new CGPoint(24.84f, 3.39f), new CGPoint(16.76f, 7.29f), new CGPoint(20.31f, 3.55f));
            path.AddCurveToPoint(new CGPoint(33.34f, 11.19f), new CGPoint(29.37f, 3.24f), new CGPoint(33.18f, 6.73f));
            path.AddCurveToPoint(new CGPoint(33.34f, 11.76f), new CGPoint(33.34f, 11.38f), new CGPoint(33.34f, 11.57f));
            path.AddLineTo(new CGPoint(33.34f, 20.35f));
            path.AddLineTo(new CGPoint(16.88f, 20.35f));
            path.AddCurveToPoint(new CGPoint(16.87f, 20.27f), new CGPoint(16.88f, 20.35f), new CGPoint(16.87f, 20.3f));
            path.AddLineTo(new CGPoint(16.92f, 20.28f));
            path.ClosePath();
            path.MoveTo(new CGPoint(39.47f, 45.88f));
            path.AddLineTo(new CGPoint(10.75f, 45.88f));
            path.AddLineTo(new CGPoint(10.75f, 24));
            path.AddLineTo(new CGPoint(39.41f, 24));
            path.AddLineTo(new CGPoint(39.41f, 45.88f));
            path.AddLineTo(new CGPoint(39.47f, 45.88f));
            path.ClosePath();

            path.Fill();

            // Keyhole bar of 6.85 by 10.8 units with 3.4 corner radius, filled separately inside
            // the hollow body.
            UIBezierPath.FromRoundedRect(new CGRect(21.66f, 29.63f, 6.85f, 10.8f), 3.4f).Fill();

            context.RestoreState();
        }

        /// <summary>
        /// The X shape spans 50 by 50 design units, crossing at (25, 25), and no clip is applied.
        /// Example: scaleSize 0.4 draws it 20 by 20 at origin. A null colour falls back to black
        /// here, not grey.
        /// </summary>
        public static void DrawIconCloseMark(CGPoint origin, float scaleSize = 1f, NSColor color = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM(scaleSize, scaleSize);

            if (color == null)
            {
                color = Colors.Black;
            }

            var path = new UIBezierPath();
            path.MoveTo(new CGPoint(50f, 3.97f));
            path.AddLineTo(new CGPoint(46.03f, 0f));
            path.AddLineTo(new CGPoint(25f, 21.03f));
            path.AddLineTo(new CGPoint(3.97f, 0f));
            path.AddLineTo(new CGPoint(0, 3.97f));
            path.AddLineTo(new CGPoint(21.03f, 25f));
            path.AddLineTo(new CGPoint(0f, 46.03f));
            path.AddLineTo(new CGPoint(3.97f, 50f));
            path.AddLineTo(new CGPoint(25f, 28.97f));
            path.AddLineTo(new CGPoint(46.03f, 50f));
            path.AddLineTo(new CGPoint(50f, 46.03f));
            path.AddLineTo(new CGPoint(28.97f, 25f));
            path.AddLineTo(new CGPoint(50f, 3.97f));
            path.ClosePath();
            // MiterLimit only affects stroking, and this path is only filled.
            path.MiterLimit = 4;
            color.SetFill();
            path.Fill();

            context.RestoreState();
        }

        public static void DrawCheckmarkIcon(CGRect rect, NSColor color = null, bool aspectScale = true, bool center = false)
        {
            var iconCheckmarkPath = new NSBezierPath();
            iconCheckmarkPath.MiterLimit = 4;
            iconCheckmarkPath.MoveTo(new CGPoint(46.67f, 0f));
            iconCheckmarkPath.AddLineTo(new CGPoint(16.67f, 30.27f));
            iconCheckmarkPath.AddLineTo(new CGPoint(3.33f, 16.82f));
            iconCheckmarkPath.AddLineTo(new CGPoint(0, 20.18f));
            iconCheckmarkPath.AddLineTo(new CGPoint(16.67f, 37f));
            iconCheckmarkPath.AddLineTo(new CGPoint(50f, 3.36f));
            iconCheckmarkPath.AddLineTo(new CGPoint(46.67f, 0f));
            iconCheckmarkPath.ClosePath();

            // The scale is based on the path's maximum x and y (50 and 37). Since its minimum is 0
            // on both axes, this equals its width and height.
            var originalRect = iconCheckmarkPath.Bounds;
            nfloat originalRectWidth = originalRect.GetMaxX();
            nfloat originalRectHeight = originalRect.GetMaxY();

            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.ClipToRect(rect);
            context.TranslateCTM(rect.X, rect.Y);

            var w = (float)System.Math.Round((double)(rect.Width / originalRectWidth), 2);
            var h = (float)System.Math.Round((double)(rect.Height / originalRectHeight), 2);
            if (aspectScale)
            {
                w = h = System.Math.Min(w, h);
            }

            // Centring shifts along only one axis: the one with more leftover space, or y when
            // both are equal. The shift is applied before ScaleCTM, so the offsets are in rect
            // units. Example: a 100 by 50 rect with aspectScale gives w = 2 and h = 50/37 → 1.35,
            // so both are 1.35. The drawn size is 67.5 by 49.95, and since 32.5 > 0.05, xOffset =
            // 16.25.
            if (center)
            {
                nfloat xOffset = 0;
                nfloat yOffset = 0;

                nfloat finalWidth = originalRectWidth * w;
                nfloat finalHeight = originalRectHeight * h;

                if (rect.Width - finalWidth <= rect.Height - finalHeight)
                {
                    yOffset = (rect.Height - finalHeight) / 2;
                }
                else
                {
                    xOffset = (rect.Width - finalWidth) / 2;
                }
                context.TranslateCTM(xOffset, yOffset);
            }


            context.ScaleCTM(w, h);

            (color ?? Colors.Black).SetFill();
            iconCheckmarkPath.Fill();

            context.RestoreState();
        }

        /// <summary>
        /// Same outline as DrawCheckmarkIcon, moved down 7 units, so it occupies y 7 to 44 and the
        /// icon box is 50 by 44 from origin. A null colour falls back to black.
        /// </summary>
        public static void DrawIconCheckmark(CGPoint origin, float scaleSize = 1f, NSColor color = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM(scaleSize, scaleSize);

            if (color == null)
            {
                color = Colors.Black;
            }

            var path = new UIBezierPath();
            path.MoveTo(new CGPoint(46.67f, 7f));
            path.AddLineTo(new CGPoint(16.67f, 37.27f));
            path.AddLineTo(new CGPoint(3.33f, 23.82f));
            path.AddLineTo(new CGPoint(0, 27.18f));
            path.AddLineTo(new CGPoint(16.67f, 44f));
            path.AddLineTo(new CGPoint(50f, 10.36f));
            path.AddLineTo(new CGPoint(46.67f, 7f));
            path.ClosePath();
            path.MiterLimit = 4;
            color.SetFill();
            path.Fill();

            context.RestoreState();
        }

        /// <summary>
        /// Draws at design size (72 by about 56.6) at the current origin, with no translation or
        /// scaling.
        /// </summary>
        public static void DrawCheckGreen()
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            // The transparency layer is opened after SaveState and must be ended before
            // RestoreState, so the two pairs nest. The clip added inside the layer is then
            // discarded by RestoreState.
            context.BeginTransparencyLayer(null);

            var checkPath = new UIBezierPath();
            checkPath.MoveTo(new CGPoint(64.19f, 0f));
            checkPath.AddLineTo(new CGPoint(25.87f, 40.73f));
            checkPath.AddLineTo(new CGPoint(7.77f, 22.44f));
            checkPath.AddLineTo(new CGPoint(0, 30.4f));
            checkPath.AddLineTo(new CGPoint(25.91f, 56.62f));
            checkPath.AddLineTo(new CGPoint(72f, 7.92f));
            checkPath.AddLineTo(new CGPoint(64.19f, 0f));
            checkPath.ClosePath();
            checkPath.UsesEvenOddFillRule = true;
            // Clips to the check outline, so the rectangle filled next paints only the check's
            // interior.
            checkPath.AddClip();

            var checkRect = UIBezierPath.FromRect(new CGRect(0, -0, 72, 56.6f));
            Colors.Green.SetFill();
            checkRect.Fill();
            context.EndTransparencyLayer();
            context.RestoreState();
        }

        /// <summary>
        /// Same drawing as DrawCheckGreen, but translated to origin and scaled uniformly. The
        /// caller supplies the fill colour, which has no default here.
        /// </summary>
        public static void DrawCheck(CGPoint origin, float scaleSize, NSColor color)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.TranslateCTM(origin.X, origin.Y);
            context.ScaleCTM(scaleSize, scaleSize);

            // Begun after the translate and scale, so the layer and the clip both use the scaled
            // coordinates.
            context.BeginTransparencyLayer(null);

            var checkPath = new UIBezierPath();
            checkPath.MoveTo(new CGPoint(64.19f, 0f));
            checkPath.AddLineTo(new CGPoint(25.87f, 40.73f));
            checkPath.AddLineTo(new CGPoint(7.77f, 22.44f));
            checkPath.AddLineTo(new CGPoint(0, 30.4f));
            checkPath.AddLineTo(new CGPoint(25.91f, 56.62f));
            checkPath.AddLineTo(new CGPoint(72f, 7.92f));
            checkPath.AddLineTo(new CGPoint(64.19f, 0f));
            checkPath.ClosePath();
            checkPath.UsesEvenOddFillRule = true;
            // From here on, filling the bounding rectangle paints only inside the check shape.
            checkPath.AddClip();

            var checkRect = UIBezierPath.FromRect(new CGRect(0, -0, 72, 56.6f));
            color.SetFill();
            checkRect.Fill();
            context.EndTransparencyLayer();
            context.RestoreState();
        }

    }
}
