/*
 * Draws the placeholder button for a day with nothing planned: the background is clear, or the
 * hover colour while hovered or pressed, with a dashed grey border and an italic title centred
 * vertically. As in the other calendar buttons, each control state only picks the colour pair
 * passed to Draw.
 */
using System;
using AppKit;
using CoreGraphics;
using Foundation;
using ElneTia.Mac.Controls;
using ElneTia.Mac.Controls.Base;
using ElneTia.Mac.Controls.Common;
using ElneTia.Mac.Extensions;
using ElneTia.Mac.PaintCode.Base;
using ElneTia.Mac.PaintCode.Extensions;

namespace ElneTia.Mac.ViewElements
{
    public class CalendarDayEmptyButton : Button
    {
        public CalendarDayEmptyButton() : base(false, false)
        {
            Initialize();
        }

        public CalendarDayEmptyButton(nint handle) : base(handle)
        {
            Initialize();
        }

        public override CGSize IntrinsicContentSize => base.IntrinsicContentSize.Adjust(37, 8);

        protected void Initialize()
        {
            Font = UIFont.FromName("SanFranciscoText-Italic", 12);

            SetPainter(r => { Draw(r, NSColor.Clear, Colors.White); }, ControlState.Normal);
            SetPainter(r => { Draw(r, Colors.GridItemBackgroundHover, Colors.White); }, ControlState.MouseOver);
            SetPainter(r => { Draw(r, Colors.GridItemBackgroundHover, Colors.White); }, ControlState.Pressed);
            SetPainter(r => { Draw(r, NSColor.Clear, Colors.GreyLight); }, ControlState.Disabled);
            SetPainter(r => { Draw(r, NSColor.Clear, Colors.White); }, ControlState.Background);
        }

        private void Draw(CGRect frame, NSColor color, NSColor foregroundColor)
        {
            color.SetFill();
            UIBezierPath.FromRect(frame).Fill();

            // State is saved and restored around the border so the line width, dash and stroke
            // colour do not carry over into the title drawing.
            var context = NSGraphicsContext.CurrentContext.CGContext;
            context.SaveState();
            context.SetLineWidth(1);
            // A single dash length of 4 gives 4-pt dashes separated by 4-pt gaps.
            context.SetLineDash(0, new nfloat[] { 4 });
            context.SetStrokeColor(Colors.Grey.CGColor);
            // Insetting by 1 keeps the 1-pt stroke, which straddles the path, inside the frame.
            context.AddRect(frame.Inset(1, 1));
            context.StrokePath();
            context.RestoreState();

            var buttonTextRect = frame.Inset(10);
            var attributedButtonText = new NSAttributedString(Title ?? "", new NSStringAttributes
            {
                Font = Font,
                ForegroundColor = foregroundColor
            });
            // The title is measured against the inset text area, and the resulting height is used
            // to centre it vertically.
            var size = attributedButtonText
                .BoundingRectWithSize(buttonTextRect.Size,
                    NSStringDrawingOptions.UsesLineFragmentOrigin | NSStringDrawingOptions.UsesFontLeading).Size;
            // The text top is offset by half the spare height: in a 46-pt-high text area with
            // 15-pt-high text, the text starts 15.5 pt below the area's top. The size is rounded
            // up through Ceiling before drawing.
            attributedButtonText.DrawInRect(
                new CGRect(
                    new CGPoint(buttonTextRect.Left, buttonTextRect.Top + (buttonTextRect.Height - size.Height) / 2),
                    size.Ceiling()
                )
            );
        }
    }
}
