namespace ElneTia.Mac.ViewElements
{
    using System;
    using AppKit;
    using CoreGraphics;
    using Foundation;
    using PaintCode.Base;
    using PaintCode.Extensions;
    using ObjCRuntime;

    public static partial class Icons
    {
        #region Canvas Drawings

        /// <summary>
        /// Draws the clipboard icon into rect, filled with color, or with Colors.Grey when color is
        /// null. The design space is 43 by 49.53 units. The clip, translation, scale and fill
        /// colour are all undone on return, so the caller's context is left as it was.
        /// </summary>
        public static void DrawInstructions(CGRect rect, NSColor color = null, bool aspectScale = true)
        {
            //// Get the current context.
            CGContext context = UIGraphics.GetCurrentContext();

            //// Save the context's state.
            context.SaveState();

            //// Clip to the bounding rectangle that we will be drawing into.
            context.ClipToRect(rect);

            //// Move the context's drawing origin to the upper left corner of the clipping rect.
            context.TranslateCTM(rect.X, rect.Y);

            //// Scale the drawing.
            var scaleFactorX = (float)Math.Round(rect.Width / 43.0f, 2);
            // Both factors are rounded to two decimals, so the drawing can slightly overshoot the
            // rect, and the clip trims the excess. For a width of 30, 30 / 43 = 0.6977 rounds
            // to 0.70, which gives 30.1 points of drawn width.
            var scaleFactorY = (float)Math.Round(rect.Height / 49.53f, 2);
            if (aspectScale)
            {
                // The smaller factor wins so the proportions hold. The icon stays at the origin,
                // and the spare room is left on one side rather than centred. A 100 by 43 rect
                // gives 2.33 and 0.87, so both become 0.87.
                scaleFactorX = scaleFactorY = Math.Min(scaleFactorX, scaleFactorY);
            }
            // A factor that rounds to 0, as with an empty rect, collapses the drawing to nothing.
            context.ScaleCTM(scaleFactorX, scaleFactorY);

            //// "clip"
            NSBezierPath clipPath = new NSBezierPath { MiterLimit = 4 };
            // The clip spans x 17.59 to 32.59, inside the gap left at the top of the clipboard
            // frame.
            clipPath.MoveTo(new CGPoint(32.59f, 4.65f));
            clipPath.AddLineTo(new CGPoint(32.59f, 4.64f));
            clipPath.AddCurveToPoint(new CGPoint(30.91f, 3.1f), new CGPoint(32.54f, 3.76f), new CGPoint(31.79f, 3.07f));
            clipPath.AddLineTo(new CGPoint(27.9f, 3.1f));
            clipPath.AddLineTo(new CGPoint(27.9f, 3.1f));
            clipPath.AddCurveToPoint(new CGPoint(25.09f, 0.29f), new CGPoint(27.9f, 1.55f), new CGPoint(26.64f, 0.29f));
            clipPath.AddCurveToPoint(new CGPoint(22.28f, 3.1f), new CGPoint(23.54f, 0.29f), new CGPoint(22.28f, 1.55f));
            clipPath.AddLineTo(new CGPoint(19.28f, 3.1f));
            clipPath.AddLineTo(new CGPoint(19.27f, 3.1f));
            clipPath.AddCurveToPoint(new CGPoint(17.59f, 4.64f), new CGPoint(18.39f, 3.07f), new CGPoint(17.64f, 3.76f));
            clipPath.AddLineTo(new CGPoint(17.59f, 9.17f));
            clipPath.AddLineTo(new CGPoint(32.59f, 9.17f));
            clipPath.AddLineTo(new CGPoint(32.59f, 4.65f));
            clipPath.ClosePath();
            (color ?? Colors.Grey).SetFill();
            clipPath.Fill();

            //// "clipboard"
            NSBezierPath clipboardPath = new NSBezierPath { MiterLimit = 4 };
            // One closed polygon traces both the outer and inner edges of the frame, so the frame
            // is hollow without a second subpath. The break at the top, between x 14.1 and 36.09,
            // leaves room for the clip.
            clipboardPath.MoveTo(new CGPoint(36.09f, 4.58f));
            clipboardPath.AddLineTo(new CGPoint(36.09f, 8.12f));
            clipboardPath.AddLineTo(new CGPoint(39.38f, 8.12f));
            clipboardPath.AddLineTo(new CGPoint(39.38f, 46.17f));
            clipboardPath.AddLineTo(new CGPoint(10.58f, 46.17f));
            clipboardPath.AddLineTo(new CGPoint(10.58f, 8.12f));
            clipboardPath.AddLineTo(new CGPoint(14.1f, 8.12f));
            clipboardPath.AddLineTo(new CGPoint(14.1f, 4.88f));
            clipboardPath.AddLineTo(new CGPoint(14.1f, 4.59f));
            clipboardPath.AddLineTo(new CGPoint(7f, 4.59f));
            clipboardPath.AddLineTo(new CGPoint(7f, 49.71f));
            clipboardPath.AddLineTo(new CGPoint(43f, 49.71f));
            clipboardPath.AddLineTo(new CGPoint(43f, 4.58f));
            clipboardPath.AddLineTo(new CGPoint(36.09f, 4.58f));
            clipboardPath.ClosePath();
            (color ?? Colors.Grey).SetFill();
            clipboardPath.Fill();

            //// "icon"
            NSBezierPath iconPath = new NSBezierPath { MiterLimit = 4 };
            // Four bars share one path and one fill. Each bar is 2.83 units tall and starts 6.74
            // below the previous one. The last bar ends at x 27.2 instead of 35.88, so it reads as
            // a shorter final line.
            iconPath.MoveTo(new CGPoint(14.12f, 14.38f));
            iconPath.AddLineTo(new CGPoint(35.88f, 14.38f));
            iconPath.AddLineTo(new CGPoint(35.88f, 17.21f));
            iconPath.AddLineTo(new CGPoint(14.12f, 17.21f));
            iconPath.AddLineTo(new CGPoint(14.12f, 14.38f));
            iconPath.ClosePath();
            iconPath.MoveTo(new CGPoint(14.12f, 21.12f));
            iconPath.AddLineTo(new CGPoint(35.88f, 21.12f));
            iconPath.AddLineTo(new CGPoint(35.88f, 23.95f));
            iconPath.AddLineTo(new CGPoint(14.12f, 23.95f));
            iconPath.AddLineTo(new CGPoint(14.12f, 21.12f));
            iconPath.ClosePath();
            iconPath.MoveTo(new CGPoint(14.12f, 27.86f));
            iconPath.AddLineTo(new CGPoint(35.88f, 27.86f));
            iconPath.AddLineTo(new CGPoint(35.88f, 30.69f));
            iconPath.AddLineTo(new CGPoint(14.12f, 30.69f));
            iconPath.AddLineTo(new CGPoint(14.12f, 27.86f));
            iconPath.ClosePath();
            iconPath.MoveTo(new CGPoint(14.12f, 34.6f));
            iconPath.AddLineTo(new CGPoint(27.2f, 34.6f));
            iconPath.AddLineTo(new CGPoint(27.2f, 37.43f));
            iconPath.AddLineTo(new CGPoint(14.12f, 37.43f));
            iconPath.AddLineTo(new CGPoint(14.12f, 34.6f));
            iconPath.ClosePath();
            (color ?? Colors.Grey).SetFill();
            iconPath.Fill();

            //// Restore the context's state that was saved at the beginning of the method.
            context.RestoreState();
        }

        /// <summary>
        /// Draws the notes icon in a design space of 49.51 by 39.36 units. Rounding, aspect
        /// scaling, the colour fallback and state handling work as in DrawInstructions.
        /// </summary>
        public static void DrawNotes(CGRect rect, NSColor color = null, bool aspectScale = true)
        {
            //// Get the current context.
            CGContext context = UIGraphics.GetCurrentContext();

            //// Save the context's state.
            context.SaveState();

            //// Clip to the bounding rectangle that we will be drawing into.
            context.ClipToRect(rect);

            //// Move the context's drawing origin to the upper left corner of the clipping rect.
            context.TranslateCTM(rect.X, rect.Y);

            //// Scale the drawing.
            var scaleFactorX = (float)Math.Round(rect.Width / 49.51f, 2);
            var scaleFactorY = (float)Math.Round(rect.Height / 39.36f, 2);
            if (aspectScale)
            {
                scaleFactorX = scaleFactorY = Math.Min(scaleFactorX, scaleFactorY);
            }
            context.ScaleCTM(scaleFactorX, scaleFactorY);

            //// "lines"
            NSBezierPath linesPath = new NSBezierPath { MiterLimit = 4 };
            // Three bars, each 3.54 units tall; the third stops at x 27.3 to read as a shorter
            // final line.
            linesPath.MoveTo(new CGPoint(12.56f, 11.31f));
            linesPath.AddLineTo(new CGPoint(37.46f, 11.31f));
            linesPath.AddLineTo(new CGPoint(37.46f, 14.85f));
            linesPath.AddLineTo(new CGPoint(12.56f, 14.85f));
            linesPath.AddLineTo(new CGPoint(12.56f, 11.31f));
            linesPath.ClosePath();
            linesPath.MoveTo(new CGPoint(12.56f, 18.43f));
            linesPath.AddLineTo(new CGPoint(37.46f, 18.43f));
            linesPath.AddLineTo(new CGPoint(37.46f, 21.97f));
            linesPath.AddLineTo(new CGPoint(12.56f, 21.97f));
            linesPath.AddLineTo(new CGPoint(12.56f, 18.43f));
            linesPath.ClosePath();
            linesPath.MoveTo(new CGPoint(12.56f, 25.54f));
            linesPath.AddLineTo(new CGPoint(27.3f, 25.54f));
            linesPath.AddLineTo(new CGPoint(27.3f, 29.08f));
            linesPath.AddLineTo(new CGPoint(12.56f, 29.08f));
            linesPath.AddLineTo(new CGPoint(12.56f, 25.54f));
            linesPath.ClosePath();
            (color ?? Colors.Grey).SetFill();
            linesPath.Fill();

            //// "border"
            NSBezierPath borderPath = new NSBezierPath { MiterLimit = 4 };
            // This is the outer outline of the bubble, with its tail running down to y 47.61.
            borderPath.MoveTo(new CGPoint(44.86f, 2.39f));
            borderPath.AddLineTo(new CGPoint(5.14f, 2.39f));
            borderPath.AddLineTo(new CGPoint(5.14f, 2.39f));
            borderPath.AddCurveToPoint(new CGPoint(0.54f, 6.99f), new CGPoint(2.6f, 2.39f), new CGPoint(0.54f, 4.45f));
            borderPath.AddLineTo(new CGPoint(0.54f, 33.5f));
            borderPath.AddLineTo(new CGPoint(0.54f, 33.5f));
            borderPath.AddCurveToPoint(new CGPoint(5.14f, 38.1f), new CGPoint(0.54f, 36.04f), new CGPoint(2.6f, 38.1f));
            borderPath.AddLineTo(new CGPoint(33.14f, 38.1f));
            borderPath.AddLineTo(new CGPoint(43.14f, 47.61f));
            borderPath.AddLineTo(new CGPoint(43.14f, 38.1f));
            borderPath.AddLineTo(new CGPoint(44.91f, 38.1f));
            borderPath.AddLineTo(new CGPoint(44.91f, 38.1f));
            borderPath.AddCurveToPoint(new CGPoint(49.51f, 33.5f), new CGPoint(47.45f, 38.1f), new CGPoint(49.51f, 36.04f));
            borderPath.AddLineTo(new CGPoint(49.51f, 7f));
            borderPath.AddLineTo(new CGPoint(49.51f, 6.99f));
            borderPath.AddCurveToPoint(new CGPoint(44.91f, 2.39f), new CGPoint(49.51f, 4.45f), new CGPoint(47.45f, 2.39f));
            borderPath.AddCurveToPoint(new CGPoint(44.83f, 2.39f), new CGPoint(44.88f, 2.39f), new CGPoint(44.86f, 2.39f));
            borderPath.AddLineTo(new CGPoint(44.86f, 2.39f));
            borderPath.ClosePath();
            // This inner subpath runs opposite to the outer one, so the default nonzero winding
            // rule cuts it out and leaves a border about 3.5 units wide. Reversing its direction
            // would fill the bubble solid.
            borderPath.MoveTo(new CGPoint(45.92f, 33.5f));
            borderPath.AddLineTo(new CGPoint(45.92f, 33.5f));
            borderPath.AddCurveToPoint(new CGPoint(44.86f, 34.56f), new CGPoint(45.91f, 34.08f), new CGPoint(45.44f, 34.55f));
            borderPath.AddLineTo(new CGPoint(39.55f, 34.56f));
            borderPath.AddLineTo(new CGPoint(39.55f, 39.36f));
            borderPath.AddLineTo(new CGPoint(34.55f, 34.56f));
            borderPath.AddLineTo(new CGPoint(5.14f, 34.56f));
            borderPath.AddLineTo(new CGPoint(5.14f, 34.56f));
            borderPath.AddCurveToPoint(new CGPoint(4.08f, 33.5f), new CGPoint(4.56f, 34.55f), new CGPoint(4.09f, 34.08f));
            borderPath.AddLineTo(new CGPoint(4.08f, 7f));
            borderPath.AddLineTo(new CGPoint(4.08f, 7f));
            borderPath.AddCurveToPoint(new CGPoint(5.14f, 5.92f), new CGPoint(4.08f, 6.41f), new CGPoint(4.55f, 5.93f));
            borderPath.AddLineTo(new CGPoint(44.86f, 5.92f));
            borderPath.AddLineTo(new CGPoint(44.86f, 5.92f));
            borderPath.AddCurveToPoint(new CGPoint(45.92f, 7f), new CGPoint(45.45f, 5.93f), new CGPoint(45.92f, 6.41f));
            borderPath.AddLineTo(new CGPoint(45.92f, 33.5f));
            borderPath.ClosePath();
            (color ?? Colors.Grey).SetFill();
            borderPath.Fill();

            //// Restore the context's state that was saved at the beginning of the method.
            context.RestoreState();
        }

        #endregion
    }
}
