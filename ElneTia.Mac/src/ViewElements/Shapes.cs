/*
 * Static helpers that paint lines, gradients, ovals, rectangles, bars and triangles into the
 * current graphics context, so they expect to run while a drawing context is current. Each helper
 * that changes colours or the transform saves the context state first and restores it at the end,
 * leaving the caller's fill, stroke and CTM as they were. Several helpers build on others. The
 * borders call DrawHorizontalLine, the circles call the oval helpers, and the up and right arrows
 * reuse DrawDownArrowTriangle, the former with a vertical flip and the latter with a quarter-turn
 * rotation.
 */
using System;
using AppKit;
using CoreGraphics;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public static class Shapes
    {
        /// <summary>
        /// Fills a rectangle width wide and height tall starting at origin, with no translation, so
        /// a thick line grows away from origin along X.
        /// </summary>
        public static void DrawVerticalLine(CGPoint origin, NSColor color, nfloat height, float width = 1)
        {
            var context = NSGraphicsContext.CurrentContext.CGContext;
            context.SaveState();
            color.SetFill();
            UIBezierPath.FromRect(new CGRect(origin.X, origin.Y, width, height)).Fill();
            context.RestoreState();
        }

        /// <summary>
        /// Translates to the given point and fills from 0,0, which places the bar at the point with
        /// its thickness extending along Y.
        /// </summary>
        public static void DrawHorizontalLine(CGPoint at, NSColor color, nfloat width, float thickness = 1)
        {
            var context = NSGraphicsContext.CurrentContext.CGContext;
            context.SaveState();
            context.TranslateCTM(at.X, at.Y);
            color.SetFill();
            UIBezierPath.FromRect(new CGRect(0, 0, width, thickness)).Fill();
            context.RestoreState();
        }

        /// <summary>
        /// With no end colour, the gradient runs from startColor to the same colour at alpha 0, so
        /// it fades out. With no extend options, nothing beyond the two end points is painted, and
        /// the band between them is limited only by the current clip.
        /// </summary>
        public static void DrawGradient(CGPoint startPoint, CGPoint endPoint, NSColor startColor, NSColor endColor = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            context.DrawLinearGradient(
                new CGGradient(CGColorSpace.CreateDeviceRGB(),
                    new []
                    {
                        startColor.CGColor,
                        (endColor ?? startColor.ColorWithAlpha(0)).CGColor
                    }),
                startPoint,
                endPoint,
                CGGradientDrawingOptions.None);

            context.RestoreState();
        }

        /// <summary>
        /// Runs from the rect's location to the point one width further along X at the same Y.
        /// </summary>
        public static void DrawHorizontalGradient(CGRect rect, NSColor startColor, NSColor endColor = null)
        {
            DrawGradient(rect.Location, new CGPoint(rect.Location.X + rect.Width, rect.Location.Y), startColor, endColor);
        }

        /// <summary>
        /// An extension on CGRect that runs from the rect's location to the point one height
        /// further along Y.
        /// </summary>
        public static void DrawVerticalGradient(this CGRect rect, NSColor startColor, NSColor endColor = null)
        {
            DrawGradient(rect.Location, new CGPoint(rect.Location.X, rect.Location.Y + rect.Height), startColor, endColor);
        }

        public static void DrawIconOvalClosed(CGRect rect, NSColor color)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            color.SetFill();
            UIBezierPath.FromOval(rect).Fill();

            context.RestoreState();
        }

        /// <summary>
        /// The stroke is centred on the oval's edge, so half of strokeWidth falls outside rect.
        /// </summary>
        public static void DrawIconOvalOpen(CGRect rect, NSColor color, float strokeWidth = 1)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            color.SetStroke();
            var ovalPath = UIBezierPath.FromOval(rect);
            ovalPath.LineWidth = strokeWidth;
            ovalPath.Stroke();

            context.RestoreState();
        }

        /// <summary>
        /// Drawn at the context origin, so the caller positions the circle by translating the
        /// context beforehand.
        /// </summary>
        public static void DrawIconCircleClosed(NSColor color, nfloat diameter)
        {
            DrawIconOvalClosed(new CGRect(0, 0, diameter, diameter), color);
        }

        public static void DrawIconCircleOpen(NSColor color, nfloat diameter, float strokeWidth = 1)
        {
            DrawIconOvalOpen(new CGRect(0, 0, diameter, diameter), color, strokeWidth);
        }

        /// <summary>
        /// Translates to the rect's origin and builds the path at 0,0. The fill is drawn before the
        /// stroke, so the outline sits on top; passing neither colour draws nothing.
        /// </summary>
        public static void DrawRectangle(CGRect rect, NSColor fillColor = null, NSColor strokeColor = null, float strokeSize = 1)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            context.TranslateCTM(rect.X, rect.Y);

            var rectanglePath = UIBezierPath.FromRect(new CGRect(0, 0, rect.Width, rect.Height));
            if (fillColor != null)
            {
                fillColor.SetFill();
                rectanglePath.Fill();
            }

            if (strokeColor != null)
            {
                strokeColor.SetStroke();
                rectanglePath.LineWidth = strokeSize;
                rectanglePath.Stroke();
            }

            context.RestoreState();
        }

        public static void DrawRectangle(CGPoint origin, CGSize size, NSColor fillColor = null, NSColor strokeColor = null, float strokeSize = 1)
        {
            DrawRectangle(new CGRect(origin, size), fillColor, strokeColor, strokeSize);
        }

        public static void DrawRoundedRectangle(CGRect rect, NSColor fillColor = null, NSColor strokeColor = null, float strokeWidth = 1, float radius = 0)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // The initial line width of 1 is replaced by strokeWidth before stroking; a radius of
            // 0 gives square corners.
            var outline = new NSBezierPath { LineWidth = 1 };
            outline.AppendPathWithRoundedRect(rect, radius);
            outline.ClosePath();

            if (fillColor != null)
            {
                fillColor.SetFill();
                outline.Fill();
            }

            if (strokeColor != null)
            {
                strokeColor.SetStroke();
                outline.LineWidth = strokeWidth;
                outline.Stroke();
            }

            context.RestoreState();
        }

        /// <summary>
        /// percent is a fraction of the width and is not clamped; with width 200 and percent 0.25,
        /// the filled part is 50 wide. Both shapes use corner radius 5.
        /// </summary>
        public static void DrawAttributeBar(CGRect rect, nfloat percent, NSColor barColor, NSColor fillColor)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            barColor.SetFill();
            UIBezierPath.FromRoundedRect(rect, 5).Fill();

            fillColor.SetFill();
            UIBezierPath.FromRoundedRect(new CGRect(rect.X, rect.Y, rect.Width * percent, rect.Height), 5).Fill();

            context.RestoreState();
        }

        /// <summary>
        /// Rotates by -π/2 about the point the down arrow is centred on, so the same triangle turns
        /// a quarter turn in place instead of swinging away from translate.
        /// </summary>
        public static void DrawRightArrowTriangle(NSColor color, CGPoint translate, float scaleSize = 1, NSColor strokeColor = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            var centerX = 5.95f + translate.X;
            var centerY = 3.15f + translate.Y;
            context.TranslateCTM(centerX, centerY);
            context.RotateCTM((nfloat)(-Math.PI / 2));
            context.TranslateCTM(-centerX, -centerY);
            DrawDownArrowTriangle(color, translate, scaleSize, false, strokeColor);
            context.RestoreState();
        }

        /// <summary>
        /// flip negates the Y scale, mirroring the down arrow about its own centre.
        /// </summary>
        public static void DrawUpArrowTriangle(NSColor color, CGPoint translate, float scaleSize = 1, NSColor strokeColor = null)
        {
            DrawDownArrowTriangle(color, translate, scaleSize, true, strokeColor);
        }

        public static void DrawDownArrowTriangle(NSColor color, CGPoint translate, float scaleSize = 1, bool flip = false, NSColor strokeColor = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();

            // The path spans x from −5.65 to 5.65 and y from −2.85 to 2.85, so at scale 1 this
            // offset puts it between (0.3, 0.3) and (11.6, 6.0) relative to translate. Scaling
            // after the translation scales about that centre and leaves the offset unscaled.
            context.TranslateCTM(5.95f + translate.X, 3.15f + translate.Y);

            if (flip)
            {
                context.ScaleCTM(scaleSize, -scaleSize);
            }
            else
            {
                context.ScaleCTM(scaleSize, scaleSize);
            }

            var symbolPath = new UIBezierPath { UsesEvenOddFillRule = true };
            symbolPath.MoveTo(new CGPoint(-5.65f, -2.85f));
            symbolPath.LineTo(new CGPoint(5.65f, -2.85f));
            symbolPath.LineTo(new CGPoint(-0.05f, 2.85f));
            symbolPath.LineTo(new CGPoint(-5.65f, -2.85f));
            symbolPath.ClosePath();

            color.SetFill();
            symbolPath.Fill();

            // The stroke is an open path along the two slanted sides only. Its width of
            // scaleSize/4 is drawn in the already scaled context, so the visible width is
            // scaleSize²/4; a scale of 2 gives a line width of 0.5 that shows as 1.
            if (strokeColor != null)
            {
                var strokePath = new UIBezierPath();
                strokePath.MoveTo(new CGPoint(5.65f, -2.85f));
                strokePath.LineTo(new CGPoint(-0.05f, 2.85f));
                strokePath.LineTo(new CGPoint(-5.65f, -2.85f));
                strokeColor.SetStroke();
                strokePath.LineWidth = scaleSize / 4f;
                strokePath.Stroke();
            }

            context.RestoreState();
        }

        public static void DrawDownwardTriangle(NSColor color, CGSize size, float scale = 1, NSColor strokeColor = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            // The scale applies to the triangle's size and to its stroke width, so the visible
            // stroke is scale²/4 wide.
            context.ScaleCTM(scale, scale);

            var upArrowTrianglePath = new UIBezierPath { UsesEvenOddFillRule = true };
            // The base runs along y = 0 from 0 to size.Width, and the apex sits at (size.Width/2,
            // size.Height), drawn at the context origin.
            upArrowTrianglePath.MoveTo(new CGPoint(0, 0));
            upArrowTrianglePath.LineTo(new CGPoint(size.Width, 0));
            upArrowTrianglePath.LineTo(new CGPoint(size.Width / 2, size.Height));
            upArrowTrianglePath.LineTo(new CGPoint(0, 0));
            upArrowTrianglePath.ClosePath();

            color.SetFill();
            upArrowTrianglePath.Fill();

            // The stroke covers the two slanted sides and leaves the base unstroked.
            if (strokeColor != null)
            {
                var trianglePath = new UIBezierPath { LineWidth = scale / 4f };
                trianglePath.MoveTo(new CGPoint(0, 0));
                trianglePath.LineTo(new CGPoint(size.Width / 2, size.Height));
                trianglePath.LineTo(new CGPoint(size.Width, 0));
                strokeColor.SetStroke();
                trianglePath.Stroke();
            }

            context.RestoreState();
        }

        public static void DrawHorizontalBorders(CGRect rect, NSColor color, float strokeWidth = 1)
        {
            DrawTopBorder(rect, color, strokeWidth);
            DrawBottomBorder(rect, color, strokeWidth);
        }

        /// <summary>
        /// Lifting the line by strokeWidth keeps it inside the rect; with Y 10, height 40 and
        /// stroke 2, it covers Y 48 to 50.
        /// </summary>
        public static void DrawBottomBorder(CGRect rect, NSColor color, float strokeWidth = 1)
        {
            DrawHorizontalLine(new CGPoint(rect.Left, rect.Bottom - strokeWidth), color, rect.Width, strokeWidth);
        }

        /// <summary>
        /// Drawn from the rect's location, so the line also lies inside the rect.
        /// </summary>
        public static void DrawTopBorder(CGRect rect, NSColor color, float strokeWidth = 1)
        {
            DrawHorizontalLine(rect.Location, color, rect.Width, strokeWidth);
        }

        public static void DrawUpwardTriangle(NSColor color, CGSize size, float scale = 1, NSColor strokeColor = null)
        {
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            context.ScaleCTM(scale, scale);

            var trianglePath = new UIBezierPath { UsesEvenOddFillRule = true };
            // The apex is at (size.Width/2, 0) and the base along y = size.Height; this mirrors
            // DrawDownwardTriangle, including the unstroked base.
            trianglePath.MoveTo(new CGPoint(0, size.Height));
            trianglePath.LineTo(new CGPoint(size.Width / 2, 0));
            trianglePath.LineTo(new CGPoint(size.Width, size.Height));
            trianglePath.LineTo(new CGPoint(0, size.Height));
            trianglePath.ClosePath();

            color.SetFill();
            trianglePath.Fill();

            if (strokeColor != null)
            {
                var pathStroke = new UIBezierPath { LineWidth = scale / 4f };
                pathStroke.MoveTo(new CGPoint(0, size.Height));
                pathStroke.LineTo(new CGPoint(size.Width / 2, 0));
                pathStroke.LineTo(new CGPoint(size.Width, size.Height));
                strokeColor.SetStroke();
                pathStroke.Stroke();
            }

            context.RestoreState();
        }

        public static void DrawLeftTopCornerTriangle(CGPoint translate, float scaleSize = 1, NSColor color = null)
        {
            // A null colour falls back to Colors.White.
            color = color ?? Colors.White;
            var context = UIGraphics.GetCurrentContext();
            context.SaveState();
            // The translation is applied before scaling, so the offset stays unscaled while the
            // 56-unit legs scale; a scale of 0.5 gives 28-unit legs.
            context.TranslateCTM(translate.X, translate.Y);
            context.ScaleCTM(scaleSize, scaleSize);

            var symbolPath = new UIBezierPath { UsesEvenOddFillRule = true };
            symbolPath.MoveTo(new CGPoint(0, 0));
            symbolPath.LineTo(new CGPoint(56, 0));
            symbolPath.LineTo(new CGPoint(0, 56));
            symbolPath.ClosePath();

            color.SetFill();
            symbolPath.Fill();

            context.RestoreState();
        }
    }
}
